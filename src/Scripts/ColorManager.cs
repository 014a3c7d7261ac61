/*
 * Chooses one of several three-color palettes from the current level in Awake. Start then applies
 * it to the snake, pellets, path, waypoints, camera backgrounds and background gradients. It does
 * this through shared materials, so every renderer using them changes. The palette lives in static
 * fields, and its index comes from GameManager and MazeBuilder state that depends on whether BG
 * art is in use. SetWaypointsColorMultiplier must be called before Start to take effect.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{

    /// <summary>
    /// Levels per regular color set: 1 when GameManager asks for a change every level, otherwise 5.
    /// </summary>
    int changeColorEvery;

    public MeshRenderer refColorObj_indx00_Pellets;
    public MeshRenderer refColorObj_indx00_BodyParts;
    public MeshRenderer refColorObj_indx01_Path;
    public MeshRenderer refColorObj_indx01_Waypoints;

    public MeshRenderer refColorObj_indx02_GradientUpper;
    public MeshRenderer refColorObj_indx02_GradientLower;


    /// <summary>
    /// Rebuilt in each Awake: 0 is player and pellets, 1 is ground, 2 is background.
    /// </summary>
    public static Color[] currentColorSet;

    public static int curColSetIndex;

    public Camera[] cameras;

    [Header("======= Regular Color Sets =========")]
    public Color[] colorsPlayerAndPellets;
    public Color[] colorsGround;
    public Color[] colorsBG;

    [Header("========= BG Sets Color Sets =======")]
    public Color[] colorsBGSets_PlayerAndPellets;
    public Color[] colorsBGSets_Ground;
    public Color[] colorsBGSets_BG;

    /// <summary>
    /// If left at 0, the waypoint color comes out black with full alpha.
    /// </summary>
    float waypointColorMultiplier;

    public GameObject playerSnakeHead;

    [Header("======= Directional light settings =========")]
    public GameObject directionalLight;
    public GameObject dirLightPlatforms;
    public Vector3[] lightAngles;

    public MeshRenderer[] refColorObj_indx00_Skins;

    int currentLv;

    MaterialPropertyBlock matProperties;

    void Awake()
    {
        currentLv = GameManager.currentLevel;

        if (GameManager.changeColorEveryLevel)
        {
            changeColorEvery = 1;
        }
        else
        {
            changeColorEvery = 5;
        }

        currentColorSet = new Color[3];

        int curBGIndex;

        // Setting up regular color sets
        if (!GameManager.isUsingBGArt)
        {
            if (GameManager.subLevelSystem)
            {
                curBGIndex = currentLv;
            }
            else
            {
                // Integer division already floors. Level 12 with 5 levels per set gives 2, and
                // with four sets level 23 gives 4, which wraps to index 0.
                curBGIndex = (Mathf.FloorToInt(currentLv / changeColorEvery));
            }

            // The same index reads colorsGround and colorsBG, so both need at least as many
            // entries as colorsPlayerAndPellets.
            curColSetIndex = curBGIndex % colorsPlayerAndPellets.Length;
            currentColorSet[0] = colorsPlayerAndPellets[curColSetIndex]; //player and pellets
            currentColorSet[1] = colorsGround[curColSetIndex];//ground
            currentColorSet[2] = colorsBG[curColSetIndex];//background

        }
        else//Set up BG set colors
        {
            curBGIndex = currentLv;

            // With a threshold of 10 and four sets, levels up to 10 use set 0 and level 13 uses
            // (13 - 10) % 4 = 3.
            if (currentLv <= MazeBuilder.startChangingBGartAtLv)
            {
                curColSetIndex = 0;
            }
            else
            {
                curColSetIndex = (curBGIndex - MazeBuilder.startChangingBGartAtLv) % colorsBGSets_PlayerAndPellets.Length;
            }

            currentColorSet[0] = colorsBGSets_PlayerAndPellets[curColSetIndex]; //player and pellets
            currentColorSet[1] = colorsBGSets_Ground[curColSetIndex];//ground
            currentColorSet[2] = colorsBGSets_BG[curColSetIndex];//background
        }

    }

    void Start()
    {

        playerSnakeHead.GetComponent<MeshRenderer>().sharedMaterial.color = currentColorSet[0];
        refColorObj_indx00_BodyParts.sharedMaterial.SetColor("_Color", currentColorSet[0]);
        Debug.Log("COLOR MANAGER >> Assigned color to BodyPart sharedMat = " + refColorObj_indx00_BodyParts.sharedMaterial.color);


        // Multiplying a Color scales alpha too, so alpha is reset to 1 afterwards. Channels may
        // exceed 1, as 0.8 * 1.3 = 1.04.
        Color colorFrosted = currentColorSet[0] * 1.3f;
        colorFrosted.a = 1.0f;
        Color colorFrostedDark = currentColorSet[0] * 0.6f;
        colorFrostedDark.a = 1.0f;

        refColorObj_indx00_Pellets.sharedMaterial.color = colorFrosted;

        refColorObj_indx01_Path.sharedMaterial.color = currentColorSet[1];
        Color waypointColor = currentColorSet[1] * waypointColorMultiplier;
        waypointColor.a = 1.0f;
        refColorObj_indx01_Waypoints.sharedMaterial.color = waypointColor;

        foreach (Camera cam in cameras)
        {
            cam.backgroundColor = currentColorSet[2];
        }

        Color gradientColor = currentColorSet[2] * 0.7f;
        gradientColor.a = 1.0f;

        // The upper gradient darkens toward its top and the lower one brightens toward its bottom,
        // and both meet at the plain background color.
        refColorObj_indx02_GradientUpper.sharedMaterial.SetColor("_TopColor", gradientColor);
        refColorObj_indx02_GradientUpper.sharedMaterial.SetColor("_BottomColor", currentColorSet[2]);

        refColorObj_indx02_GradientLower.sharedMaterial.SetColor("_TopColor", currentColorSet[2]);
        refColorObj_indx02_GradientLower.sharedMaterial.SetColor("_BottomColor", currentColorSet[2] * 1.4f);

        if (GameManager.isUsingBGArt)
        {
            // lightAngles needs an entry for every BG set index MazeBuilder can report.
            Vector3 angle = lightAngles[MazeBuilder.currentBGSetIndex];
            directionalLight.transform.localEulerAngles = angle;
        }

    }

    public void SetWaypointsColorMultiplier(float multiplier)
    {
        waypointColorMultiplier = multiplier;
    }
}
