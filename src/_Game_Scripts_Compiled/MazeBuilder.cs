/*
 * Builds the level's maze at scene start and records where the player should spawn. Awake turns
 * the game's level and sub-level into one playing-level number and picks a maze prefab from the
 * tutorial, early or advanced lists by that number. It replaces each placeholder tile with a
 * random block from that tile's block container, and adds background ground pieces and water when
 * background art is on. Static fields are reset and then filled during this build, and
 * GetPlayerSpawnPosition returns the spawn point found there, so it is only meaningful after Awake
 * has run.
 */
using UnityEngine;

public class MazeBuilder : MonoBehaviour {

	public CamMover camMover;

	public Maze[] mazesEarly;
	public Maze[] mazesEarly_IncludeSpecialLevels;
	public Maze[] mazesAdvanced;
	public Maze[] mazesAdvanced_IncludeSpecialLevels;
	public Maze[] mazesTutorial;


	/// <summary>
	/// The maze chosen in Awake; mazeIndex is its position in whichever list it came from.
	/// </summary>
	Maze currentmaze;
	int mazeIndex; // Which maze is the current maze titled in our list
	private Vector3 playerSpawnPos;

	public GameObject[] BG_Ground_Wide;
	public GameObject[] BG_Ground_Narrow;
	public GameObject[] BG_Ground_End;

	public Assets.Scripts.Water. WaterPropertyBlockSetter waterPropertySetter;
	public GameObject WaterSurface;

	private int currentPlayingLevel;


	/// <summary>
	/// Static, so it outlives this instance; it indexes the BG_Ground arrays, which must each have
	/// at least as many entries as the largest index reached.
	/// </summary>
	public static int currentBGSetIndex;

	public static int startChangingBGartAtLv = 3;
	private int changeBGSetEvery;
	public static Vector3 camRefPos;
	public static bool mazeIsWide;
	public static int mazeHeight;
	private int playerTileIndex;

	public static bool isBonusStage;

	/// <summary>
	/// The static fields are reset first because they keep their values across scene loads, and the
	/// tile loop below only ever sets mazeIsWide to true.
	/// </summary>
	void Awake () {

		mazeIsWide = false;
		mazeHeight = 0;

		camRefPos = Vector3.zero ;

		isBonusStage = false;

		// Find the right level
		if (GameManager.subLevelSystem) {
			// Flattens level and sub-level into one count, e.g. level 2 with 3 sub-levels per
			// level and sub-level 1 gives 2*3+1-1 = 6.
			currentPlayingLevel = (GameManager.currentLevel * GameManager.subLevelsPerLevel) + GameManager.currentSubLevel - 1;
		} else {
			currentPlayingLevel = GameManager.currentLevel;
		}

		Debug.Log ("Current Playing Level = " + currentPlayingLevel );


		changeBGSetEvery = 3;
		Assets.Scripts.Water.WaterPropertyBlockSetter.indexOfWaterRenderersAdded = 1;
    
		if (GameManager.isUsingBGArt) {
			
			// Choose which BG set to use
			if (currentPlayingLevel > startChangingBGartAtLv) {
				// The background set changes every three levels after level 3. For level 10,
				// (10-3)/3 = 2 under integer division, and 2 % 3 gives set 2; for level 13, 10/3 =
				// 3 and 3 % 3 wraps back to set 0.
				int bgSetChanges = Mathf.FloorToInt ((currentPlayingLevel - startChangingBGartAtLv) / changeBGSetEvery);
				Debug.Log ("MAZE BUILDER >> BG set changes = " + bgSetChanges + " -- Change BG Set every : " + changeBGSetEvery );
				currentBGSetIndex = bgSetChanges % changeBGSetEvery;
				Debug.Log ("MAZE BUILDER >> Current BG Set = " + currentBGSetIndex + " -- BG set changes = " + bgSetChanges );
			} else {
				currentBGSetIndex = 0;
			}
		}


		// CHOOSE WHICH MAZE TO BUILD
		if (currentPlayingLevel < mazesTutorial.Length) {
			// Tutorial mazes are used in order, one per playing level, until that list runs out.
			mazeIndex = currentPlayingLevel;
			currentmaze = mazesTutorial [mazeIndex];
		} else if (currentPlayingLevel < 40) {
			// Levels after the tutorials and below 40 cycle through the early list. With 3
			// tutorials and 5 early mazes, level 9 gives (9-3) % 5 = 1.
			mazeIndex = (currentPlayingLevel - mazesTutorial.Length) % mazesEarly.Length;

			if (GameManager.usingSpecialLevels) {
				currentmaze = mazesEarly_IncludeSpecialLevels [mazeIndex];
			} else {
				currentmaze = mazesEarly [mazeIndex];
			}

		} else {
			// From level 40 the raw level number indexes the advanced list, e.g. level 45 with 4
			// advanced mazes gives 45 % 4 = 1.
			mazeIndex = (currentPlayingLevel) % mazesAdvanced.Length;

			if (GameManager.usingSpecialLevels) {
				currentmaze = mazesAdvanced_IncludeSpecialLevels [mazeIndex];
			} else {
				currentmaze = mazesAdvanced [mazeIndex];
			}
		}

		isBonusStage = currentmaze.bonusStage;
		currentmaze.gameObject.SetActive (true);
		currentmaze.transform.position = Vector3.zero;


		camRefPos = currentmaze.fixedCamPos.transform.position;

		MazeBlock_Tile[] mazeTilesArray;
		mazeTilesArray = currentmaze.GetComponentsInChildren<MazeBlock_Tile> ();
		// Counts every tile in the maze; a value of 1 takes the single-tile spawn branch further
		// down.
		mazeHeight = mazeTilesArray.Length;

		if (mazeTilesArray != null) {

			for (int i = 0; i < mazeTilesArray.Length; i++) {
				
				MazeBlock_Tile currentPlaceholderTile;
				currentPlaceholderTile = mazeTilesArray [i];

				// spawn the right blocks
				int blockTypeOnThisTile = currentPlaceholderTile.blockType;
				// The tile's blockType indexes the mapping on this same object, and that slot
				// holds a container of interchangeable block variants.
				var blockContainerObj = GetComponent<Maze_BlocksMapping> ().blockIds [blockTypeOnThisTile];
				int blocksContainedNum = blockContainerObj.GetComponent<Maze_BlockContainer> ().blocksContained.Length;
				int currentBlockPool;

				if ( GameManager.moreLevelPatterns ) {
					if (currentPlayingLevel < 25) {
						// Random.Range with ints excludes its upper bound, so this pool leaves out
						// the container's last variant. With 4 variants, indices 0-2 are used, and
						// all four only from level 25 when moreLevelPatterns is on.
						currentBlockPool = blocksContainedNum - 1;
					} else {
						currentBlockPool = blocksContainedNum;
					}
				} else {
					currentBlockPool = blocksContainedNum - 1;
				}

				// Always use the first block on the early levels
				int randomBlock = 0;
				if (currentPlayingLevel > 9) {
					// Levels 9 and below always get variant 0.
					randomBlock = Random.Range (0, currentBlockPool);
				}

				GameObject currentBlockBase = Instantiate (blockContainerObj.GetComponent<Maze_BlockContainer> ().blocksContained [randomBlock], currentPlaceholderTile.transform.position, currentPlaceholderTile.transform.rotation);

				// If any tile is wide, set maze to wide.
				if (currentPlaceholderTile.isWideBlock == true) {
					mazeIsWide = true;
				}

				// Enable path building
				MazeBlock _mazeBlockScript = currentBlockBase.GetComponent<MazeBlock>();
				_mazeBlockScript.enabled = true;
				_mazeBlockScript.waypointsParent.SetActive (true);


				// BG arts
				if (GameManager.isUsingBGArt) {

					BgSpawner[] bgSpawners = _mazeBlockScript.bgSpawners;
					if (bgSpawners!=null) {
						foreach( BgSpawner bgSpawner in bgSpawners ){
							bgSpawner.enabled = true;
						}
					}

					if ( _mazeBlockScript.bgNarrowIsland ) {
						GameObject newGroundBase = Instantiate(BG_Ground_Narrow[currentBGSetIndex], currentPlaceholderTile.transform.position, Quaternion.identity );
						// Random.Range(-3, 4) yields -3 to 3, so the narrow island shifts sideways
						// by -9 to 9 units in steps of 3.
						int leftOrRight = Random.Range(-3, 4) * 3;
						newGroundBase.transform.Translate (Vector3.right * leftOrRight);
						waterPropertySetter.SetWaterRenderers( newGroundBase );

					} else {

						GameObject newGroundBase = Instantiate(BG_Ground_Wide[currentBGSetIndex], currentPlaceholderTile.transform.position, Quaternion.identity );
						waterPropertySetter.SetWaterRenderers( newGroundBase );
					}

					if (currentPlaceholderTile.isLowestBlock) {
						// The lowest and highest tiles also get an end ground piece 60 units
						// behind or ahead of them on z.
						GameObject newGroundBase = Instantiate(BG_Ground_End[currentBGSetIndex], currentPlaceholderTile.transform.position + new Vector3(0,0,-60), Quaternion.identity );
						waterPropertySetter.SetWaterRenderers( newGroundBase );
						EnableBGObjectSpawners( newGroundBase );
					}

					if (currentPlaceholderTile.isHighestBlock) {
						GameObject newGroundBase = Instantiate(BG_Ground_End[currentBGSetIndex], currentPlaceholderTile.transform.position + new Vector3(0,0,+60), Quaternion.identity );
						waterPropertySetter.SetWaterRenderers( newGroundBase );
						EnableBGObjectSpawners( newGroundBase );
					}

					// Move Water surface
					if ( i == 0 ) {
						// Only the first tile sets the water height, 30 units below its block.
						WaterSurface.transform.position = currentBlockBase.transform.position + new Vector3 (0, -30f, 0);
					}
				}

				// Find player spawn
				float tileZ_pos = currentPlaceholderTile.gameObject.transform.position.z;

				Debug.Log ("DEFINE PLAYER SPAWN POSITION ");
				if (mazeTilesArray.Length > 1) {
					Debug.Log ("Using Fixed Cam");

					// With several tiles, every tile at or beyond the fixed camera's z that has a
					// spawn point overwrites playerSpawnPos, so the last one in array order wins.
					if (tileZ_pos >= camRefPos.z && _mazeBlockScript.spawnPosition != null) {
						playerSpawnPos = _mazeBlockScript.spawnPosition.transform.position;
					}

				} else if (_mazeBlockScript.spawnPosition != null) {
					playerSpawnPos = _mazeBlockScript.spawnPosition.transform.position;
					Debug.Log ("Current Tile matches Players tile index - assigning spawn pos ");
				}

				if (_mazeBlockScript.spawnPosition == null) {
					Debug.LogError ("Missing Spawn Position on block " + _mazeBlockScript.gameObject.name);
				}

				// Change bridge rotation
				GameObject[] bridges = _mazeBlockScript.bridges;
				foreach (GameObject bridgeToLevel in bridges) {
					// Bridges are set to world identity rotation, undoing any rotation they took
					// from a rotated tile.
					bridgeToLevel.transform.rotation = Quaternion.identity;
				}

				// Each block's static geometry is batched once the block is fully set up.
				StaticBatchingUtility.Combine (_mazeBlockScript.combineParent);
			}
		}
	}

	/// <summary>
	/// Switches on the BgSpawner components found anywhere under an end ground piece.
	/// </summary>
	void EnableBGObjectSpawners( GameObject groundBase ){
		BgSpawner[] bgSpawners = groundBase.GetComponentsInChildren<BgSpawner>();
		foreach( BgSpawner bgSpawner in bgSpawners ){
			bgSpawner.enabled = true;
		}
	}



	public Vector3 GetPlayerSpawnPosition () {
		return playerSpawnPos;
	}
}
