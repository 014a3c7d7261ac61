using UnityEngine;

// This script is used when we need to get a reference to a MeshRenderer

public class ReferenceMeshRend : MonoBehaviour {

	public MeshRenderer myMeshRend;

}
