/*
 * Maze block component that hides its waypoints object in Awake. It stores first-block and
 * last-block flags passed in through its setters.
 */
using UnityEngine;

public class MazeBlock : MonoBehaviour {

	public GameObject combineParent;
	public GameObject waypointsParent;
	public GameObject[] bridges;

	public BgSpawner[] bgSpawners;

	public GameObject spawnPosition;

	public bool dontSpawnSideDecorations;

	public bool bgNarrowIsland;

	private bool isFirstBlock;
	private bool isLastBlock;


	void Awake () {
		// Runs in Awake so the waypoints are already hidden before any Start runs.
		waypointsParent.SetActive (false);
	}

	// Use this for initialization
	void Start () {

		if (GameManager.isUsingBGArt) {
		}
	}

	void EnableBGObjectSpawners( GameObject groundBase ){
		// Searches the given ground object rather than this block; this local shadows the
		// bgSpawners field.
		BgSpawner[] bgSpawners = groundBase.GetComponentsInChildren<BgSpawner>();
		// Spawners are switched on only when side decorations are allowed for this block.
		if (bgSpawners!=null && !dontSpawnSideDecorations) {
			foreach( BgSpawner bgSpawner in bgSpawners ){
				bgSpawner.enabled = true;
			}
		}
	}

	public void SetIsFirstBlock ( bool state ) {
		isFirstBlock = state;
	}

	public void SetIsLastBlock ( bool state ) {
		isLastBlock = state;
	}
}
