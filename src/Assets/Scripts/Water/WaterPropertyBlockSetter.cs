/*
 * Walks the active MeshRenderers under groundBase, picks those on the Water layer and numbers them
 * from the static counter. Every instance and call shares that counter and nothing here resets it,
 * so three water meshes and then two more receive indices 0 to 4.
 */
using UnityEngine;

namespace Assets.Scripts.Water
{
    // Gives each water renderer its own property block, carrying a running index
    public class WaterPropertyBlockSetter : MonoBehaviour
    {
        public static int indexOfWaterRenderersAdded;

        public void SetWaterRenderers(GameObject groundBase)
        {
            int waterLayer = LayerMask.NameToLayer("Water");
            foreach (MeshRenderer rend in groundBase.GetComponentsInChildren<MeshRenderer>())
            {
                if (rend.gameObject.layer != waterLayer)
                {
                    continue;
                }
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                block.SetFloat("_WaterIndex", indexOfWaterRenderersAdded);
                rend.SetPropertyBlock(block);
                indexOfWaterRenderersAdded++;
            }
            Debug.Log("WATER PROPERTY BLOCK SETTER >> Water renderers added: " + indexOfWaterRenderersAdded);
        }
    }
}
