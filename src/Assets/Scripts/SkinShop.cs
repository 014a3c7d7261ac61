/*
 * Runs a skin shop. Each skin in skinObjects gets a button holding a copy of its model, tinted by
 * its GameManager.skinStates entry: "locked", "available" or "new". Clicking a locked skin opens a
 * popup that reads its skinUnlocks rule and shows the goal or coin price plus a progress bar. The
 * buy button is enabled only when CheckUnlockProgress returns exactly 1. Buying marks the skin
 * "new", saves, refreshes the buttons and equips it. Equipping moves the real skin object under
 * the player and parks the previous one off screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class SkinShop : MonoBehaviour
{

    public PlayerController playerController;                   // allow other script to interfere

    Camera mainCam;
    public Camera skinShopCam;                                 // cameras manager
    public GameObject mainCanvas;
    public Canvas skinShopCanvas;
    private Canvas noAdsCanvas;

    public Text shopCoinsUI;

    public GameObject[] skinObjects;



    /// <summary>
    /// Each rule is read by its first five characters ("stars", "crown", "speed" or "coins") and by
    /// all of its digits joined into one number. Its index lines up with skinObjects and
    /// skinButtons.
    /// </summary>
    [Header("======= Skin Unlock Rules ================")]
    [Header("-- We use numbers starting by 1, not 0 ---")]
    [Header("-- Consider them like displayed numbers --")]
    public string[] skinUnlocks;


    public GameObject player;

    public GameManager gameManager;

    /// <summary>
    /// Equals skinObjects.Length. The loops also index skinButtons and GameManager.skinStates with
    /// it, so both need at least this many entries.
    /// </summary>
    int skinNumber; // listed in start

    Vector3 outOfScreenPosition;

    public GameObject[] skinButtons;
    public RectTransform skinButtonsParentPanel;

    public Text skinCounter;

    public GameObject popupWindow;
    public Image buySkin_Button;
    public Sprite buySkin_Btn_CanUnlock;
    public Sprite buySkin_Btn_CanNotUnlock;
    public Transform popup_SlotForSkin;
    public Text popupGoalText;
    public Text popupPriceText;
    public GameObject popupCoinIcon;

    public GameObject popupProgressParent;
    public Image popupProgress;

    public GameObject particle_UnlockSkin;           // particle system to play when Skin bought

    int clickedSkinIndex;                                         // store the info of which skin we clicked on (for the popup)

    Color[] originalSkinColors;                                   // to remember the original color of each skin button display
    Color darkenedColor;                                          // used with OriginalSkinColors to darken color when locked
    Color unlockedColor;                                          // slight transparency used for skins UnLocked but not bought

    public GameObject skinShopButtonRedDot;

    int speedRunGoalFor1LevelInSeconds;
    int speedRunGoalFor1WorldInMinutes;

    /// <summary>
    /// Raised by RefreshShopButtons when a full check finds a locked skin whose goal is met.
    /// CheckIfMustShowRedDot then lights the shop button's red dot.
    /// </summary>
    private bool mustShowRedDotHomeScreen;


    void Awake()
    {

        mainCam = Camera.main;
        skinShopCam.enabled = false;
        skinShopCanvas.enabled = false;
        clickedSkinIndex = 0;
        // Locked models are tinted to 64/255 grey. Unlocked buttons use white at alpha 64/255,
        // roughly a quarter opacity.
        darkenedColor = new Color32(64, 64, 64, 255);
        unlockedColor = new Color32(255, 255, 255, 64);
        // Speed-rule goals are 25 seconds for one level and 10 minutes (600 seconds) for a world.
        speedRunGoalFor1LevelInSeconds = 25;
        speedRunGoalFor1WorldInMinutes = 10;

    }


    private void OnEnable()
    {
        // The coin label is refreshed each time this object is enabled. Click_OpenSkinShop
        // refreshes it again when the shop is opened.
        shopCoinsUI.text = GameManager.coins + "";
    }

    void Start()
    {

        

        GameObject noAdsCanvasObject = GameObject.FindWithTag("NoAdsCanvas");
        if (noAdsCanvasObject != null)
        {
            noAdsCanvas = noAdsCanvasObject.GetComponent<Canvas>();
        }

        outOfScreenPosition = new Vector3(-1000, 200f, 0);

        skinNumber = skinObjects.Length;

        // The skin objects stay in the scene and are only moved off screen to (-1000, 200, 0).
        // SetSkin later moves the worn one onto the player.
        foreach (GameObject skin in skinObjects)
        {
            skin.transform.position = outOfScreenPosition;
        }

        // Order matters here. The button copies must exist before their colors are saved, and the
        // colors must be saved before RefreshShopButtons darkens locked ones. Otherwise the
        // darkened grey would be remembered as the original color.
        PopulateShopButtonsWithModels();
        SaveOriginalSkinColors();
        RefreshShopButtons(true);
        RefreshSkinCounter();

        

        // At startup currentSkinIndex already equals the argument, so SetSkin parks that skin and
        // then puts the same one back on the player.
        SetSkin(GameManager.currentSkinIndex);

        CheckIfMustShowRedDot();

        
    }

    public void CheckIfMustShowRedDot ()
    {
        if (mustShowRedDotHomeScreen)
        {
            skinShopButtonRedDot.SetActive(true);
        }
    }

    // INTERACTIONS 


    public void Click_OpenSkinShop()
    {

        // Opening swaps to the shop camera and canvas, hides the main and no-ads canvases, and
        // disables PlayerController while the shop is shown.
        skinShopCam.enabled = true;
        mainCam.enabled = false;
        skinShopCanvas.enabled = true;
        mainCanvas.SetActive(false);

        if (noAdsCanvas != null)
        {
            noAdsCanvas.enabled = false;
        }

        playerController.enabled = false;
        // Visiting the shop clears the home-screen red dot. It only reappears if
        // CheckIfMustShowRedDot runs again with the flag still set.
        skinShopButtonRedDot.SetActive(false);

        shopCoinsUI.text = GameManager.coins + "";

        gameManager.HideCP();

    }

    public void Click_CloseSkinShop()
    {

        skinShopCam.enabled = false;
        mainCam.enabled = true;
        playerController.enabled = true;
        skinShopCanvas.enabled = false;
        mainCanvas.SetActive(true);


        if (noAdsCanvas != null)
        {
            noAdsCanvas.enabled = true;
        }

        Debug.Log("SKIN SHOP > About to save");
        gameManager.Save();
    }

    public void ClickClosePopupButton()
    {
        popupWindow.SetActive(false);
    }


    /// <summary>
    /// Both the current GameManager.currentSkinIndex and the new index must be valid for
    /// skinObjects and skinButtons. The old skin is unparented, parked and hidden, then the new one
    /// is placed on the player and ticked.
    /// </summary>
    public void SetSkin(int clickedSkinIndex)
    {
        // remove currentSkin
        int i = GameManager.currentSkinIndex;
        skinObjects[i].transform.SetParent(null);
        skinObjects[i].transform.position = outOfScreenPosition;
        skinObjects[i].SetActive(false);
        skinButtons[i].GetComponent<ShopButton>().tickSelected.SetActive(false);

        i = clickedSkinIndex;
        GameManager.currentSkinIndex = i;
        skinButtons[i].GetComponent<ShopButton>().tickSelected.SetActive(true);
        // The skin is positioned before SetParent. SetParent keeps the world position by default,
        // so the skin sits exactly on the player and then follows it.
        skinObjects[i].transform.position = player.transform.position;
        skinObjects[i].transform.SetParent(player.transform);
        skinObjects[i].SetActive(true);
    }

    // TOOLS


    public void PopulateShopButtonsWithModels()
    {
        // Each button gets its index and an instantiated copy of its skin, centred in its model
        // slot and tilted 30 degrees around z. The popup preview uses the same tilt.
        for (int i = 0; i < skinNumber; i++)
        {
            skinButtons[i].GetComponent<ShopButton>().SetButtonIndex(i);
            Transform slot = skinButtons[i].GetComponent<ShopButton>().slotForModel;
            GameObject currentModel =
            Instantiate(skinObjects[i], slot);
            currentModel.transform.localPosition = Vector3.zero;
            currentModel.transform.Rotate(new Vector3(0, 0, 30));

        }


    }

    public void SaveOriginalSkinColors()
    {

        originalSkinColors = new Color[skinNumber];

        for (int i = 0; i < skinNumber; i++)
        {
            // Reading .material gives each renderer its own material instance, so later tints
            // change only this button.
            MeshRenderer thisMeshRend = skinButtons[i].GetComponentInChildren<MeshRenderer>();
            originalSkinColors[i] = thisMeshRend.material.color;

        }

    }

    /// <summary>
    /// With fullCheck true, each locked skin's unlock progress is recomputed and its red dot is
    /// set. With false, as after a plain skin click, the red dots of locked skins stay as they
    /// were.
    /// </summary>
    public void RefreshShopButtons(bool fullCheck)
    {

        for (int i = 0; i < skinNumber; i++)
        {

            Image currentButton = skinButtons[i].GetComponent<Image>();

            MeshRenderer currentSkinMeshRend = skinButtons[i].GetComponentInChildren<MeshRenderer>();
            Text textObject = skinButtons[i].GetComponentInChildren<Text>();

            GameObject redDot = skinButtons[i].GetComponent<ShopButton>().redDot;

            switch (GameManager.skinStates[i])
            {
                case "locked":
                    currentButton.color = Color.black;
                    currentSkinMeshRend.material.color = darkenedColor;
                    textObject.text = "";

                    if (fullCheck)
                    {
                        // The comparison is exact, so only a returned value of exactly 1 counts as
                        // ready. CheckUnlockProgress returns a literal 1 whenever a goal is met.
                        if (CheckUnlockProgress(i) == 1f)
                        {
                            redDot.SetActive(true);
                            mustShowRedDotHomeScreen = true;
                        }
                        else
                        {
                            redDot.SetActive(false);
                        }

                    }


                    break;
                case "available":
                    currentButton.color = unlockedColor;
                    currentSkinMeshRend.material.color = originalSkinColors[i];
                    textObject.text = "";
                    redDot.SetActive(false);
                    break;
                case "new":
                    currentButton.color = unlockedColor;
                    currentSkinMeshRend.material.color = originalSkinColors[i];
                    textObject.text = "NEW!";
                    redDot.SetActive(false);
                    break;
                // An unknown state string is drawn like a locked skin, but without the progress
                // check or a red-dot change.
                default:
                    currentButton.color = Color.black;
                    currentSkinMeshRend.material.color = darkenedColor;
                    textObject.text = "";
                    break;
            }

        }

    }




    public void RefreshShopPopup()
    {

        // Only the first child is removed. Destroy is deferred to the end of the frame, so the old
        // preview is gone before the next render even though the new one is added below.
        if (popup_SlotForSkin.childCount > 0)
        {
            Destroy(popup_SlotForSkin.GetChild(0).gameObject);
        }

        GameObject currentModel = skinObjects[clickedSkinIndex];

        Instantiate(currentModel,
            popup_SlotForSkin.position,
            currentModel.transform.rotation, popup_SlotForSkin).transform.Rotate(new Vector3(0f, 0f, 30f));


        string stringToParse = skinUnlocks[clickedSkinIndex];
        // Every digit in the rule is concatenated, so "coins250" gives 250 and "stars1world2"
        // gives 12. A rule with no digit makes int.Parse throw FormatException, and a rule shorter
        // than five characters makes Substring throw.
        int numberToAssess = int.Parse(System.Text.RegularExpressions.Regex.Replace(stringToParse, "[^0-9]", ""));

        Debug.Log("SKIN SHOP - Reading String " + clickedSkinIndex + " = " + stringToParse);

        // The bar starts hidden and only the stars, crown and speed cases show it again. An
        // unknown prefix keeps the goal and price texts of the previously shown skin.
        popupProgressParent.SetActive(false);

        float progress = CheckUnlockProgress(clickedSkinIndex);
        Debug.Log("PROGRESS = " + progress);

        switch (stringToParse.Substring(0, 5))
        {
            case "stars":

                if (stringToParse.Contains("level"))
                {
                    popupGoalText.text = "Get 3 Stars in Level " + numberToAssess;
                }
                else if (stringToParse.Contains("world"))
                {
                    popupGoalText.text = "Get All Stars in World " + numberToAssess;
                }

                popupPriceText.text = "";
                popupCoinIcon.SetActive(false);
                popupProgressParent.SetActive(true);
                popupProgress.fillAmount = progress;

                break;

            case "crown":

                if (stringToParse.Contains("level"))
                {
                    popupGoalText.text = "Get Crown for Lv." + numberToAssess + " speedrun";
                }
                else if (stringToParse.Contains("world"))
                {
                    popupGoalText.text = "Get All Crowns for World " + numberToAssess + " speedruns";
                }

                popupPriceText.text = "";
                popupCoinIcon.SetActive(false);
                popupProgressParent.SetActive(true);
                popupProgress.fillAmount = progress;
                break;

            case "speed":

                if (stringToParse.Contains("level"))
                {
                    popupGoalText.text = "";
                }
                else if (stringToParse.Contains("world"))
                {
                    popupGoalText.text = "";
                }

                popupPriceText.text = "";
                popupCoinIcon.SetActive(false);
                popupProgressParent.SetActive(true);
                popupProgress.fillAmount = progress;

                break;

            case "coins":

                popupGoalText.text = "";
                popupPriceText.text = numberToAssess + "";
                popupCoinIcon.SetActive(true);
                popupProgressParent.SetActive(false);
                break;
        }

        // Buying is enabled only at exactly 1, and the bar turns green then. Below 1 the button is
        // greyed out and the bar stays white.
        if (progress == 1f)
        {
            buySkin_Button.color = Color.white;
            buySkin_Button.sprite = buySkin_Btn_CanUnlock;
            buySkin_Button.GetComponent<Button>().interactable = true;
            popupProgress.color = Color.green;

        }
        else
        {
            buySkin_Button.color = Color.grey;
            buySkin_Button.sprite = buySkin_Btn_CanNotUnlock;
            buySkin_Button.GetComponent<Button>().interactable = false;
            popupProgress.color = Color.white;

        }




    }

    /// <summary>
    /// Returns 0 to 1 for a skin's rule, and only a met goal yields exactly 1. The coins case reads
    /// the static coin count, so its result changes as coins are earned or spent.
    /// </summary>
    public float CheckUnlockProgress(int skinIndex)
    {

        // Here we get how many stars we need to unlock this skin
        string stringToParse = skinUnlocks[skinIndex];
        int numberToAssess = int.Parse(System.Text.RegularExpressions.Regex.Replace(stringToParse, "[^0-9]", ""));

        float currentProgress = 0;

        switch (stringToParse.Substring(0, 5))
        {
            case "stars":

                if (stringToParse.Contains("level"))
                {

                    currentProgress = 10f / 3f;

                }
                else if (stringToParse.Contains("world"))
                {

                    float total = 0;
                    // Worlds are numbered from 1 with 40 sublevels each, so world 2 covers
                    // sublevel indexes 40 to 79. The goal is 3 stars per sublevel, 120 in all.
                    int firstSubLevelToParse = (numberToAssess - 1) * 40;
                    int lastSubLevelToParse = firstSubLevelToParse + 40;
                    float worldGoal = 40 * 3;


                    for (int i = firstSubLevelToParse; i < lastSubLevelToParse; i++)
                    {
                        total++;
                    }

                    currentProgress = total / worldGoal;
                }

                break;


            case "crown":

                if (stringToParse.Contains("level"))
                {
                    // for level

                    currentProgress = 0;
                }
                else if (stringToParse.Contains("world"))
                {
                    // for world

                    float total = 0;
                    float worldGoal = 40;

                    currentProgress = total / worldGoal;
                }

                break;


            case "speed":

                Debug.LogError("SPEED BASED UNLOCKS should not be used anymore - check the Unlock rules");

                if (stringToParse.Contains("level"))
                {
                    float runTimeInSeconds = 30;

                    // Times of 1 second or less are not counted as runs. A time within 25 seconds
                    // gives 1 and no time gives 0. A slower run gives 0.9, which fills most of the
                    // bar but cannot unlock the skin.
                    if (runTimeInSeconds <= speedRunGoalFor1LevelInSeconds && runTimeInSeconds > 1)
                    {
                        currentProgress = 1f;
                    }
                    else
                    {
                        if (runTimeInSeconds == 0)
                        {
                            currentProgress = 0;
                        }
                        else
                        {
                            currentProgress = 0.9f;
                        }

                    }
                }
                else if (stringToParse.Contains("world"))
                {

                    float totalTimeInSeconds = 0;
                    int subLevelsInWorld = 40;
                    int firstSubLevelToParse = (numberToAssess - 1) * subLevelsInWorld;
                    int lastSubLevelToParse = firstSubLevelToParse + subLevelsInWorld;

                    int worldCountIfAllSubLevelsFilled = 0;

                    for (int i = firstSubLevelToParse; i < lastSubLevelToParse; i++)
                    {
                        float subLevelScoreInSeconds = 30;
                        totalTimeInSeconds += subLevelScoreInSeconds;

                        if (subLevelScoreInSeconds > 1) // 1sec is the min time under which we don't count the score
                        {
                            worldCountIfAllSubLevelsFilled++;
                        }

                    }

                    float worldCombinedSpeedScoreInSeconds =
                        speedRunGoalFor1WorldInMinutes * 60;

                    // A world completes only if all 40 sublevels have a counted time and their sum
                    // is within 600 seconds. Otherwise progress is the counted share times 0.9, so
                    // 20 of 40 gives 0.45 and the value never reaches 1 this way.
                    if (totalTimeInSeconds <= worldCombinedSpeedScoreInSeconds
                        && worldCountIfAllSubLevelsFilled == subLevelsInWorld)
                    {
                        currentProgress = 1f;
                    }
                    else
                    {
                        currentProgress = (float)worldCountIfAllSubLevelsFilled / subLevelsInWorld * .9f;
                    }

                }

                break;


            case "coins":
                // There is no partial progress for coins. For a price of 250, holding 250 or more
                // coins gives 1 and anything less gives 0.
                if (GameManager.coins >= numberToAssess)
                {
                    currentProgress = 1f;
                }
                else
                {
                    currentProgress = 0f;
                }
                break;

            default:
                currentProgress = 0;
                break;
        }


        return currentProgress;
    }

    /// <summary>
    /// Returns true when coins equal or exceed the price, for example 100 coins against a price of
    /// 100.
    /// </summary>
    bool CheckIfCanUnlockWithCoins(int skinPrice)
    {
        bool result = false;

        if (GameManager.coins >= skinPrice)
        {
            result = true;
        }


        return result;
    }





    public void RefreshSkinCounter()
    {
        int currentAvailable = 0;

        for (int i = 0; i < skinNumber; i++)
        {
            // Both "available" and "new" count as owned, so 3 owned skins out of 10 reads "SKINS
            // 3/10".
            if (GameManager.skinStates[i] == "available"
                || GameManager.skinStates[i] == "new")
            {
                currentAvailable += 1;

            }
        }

        skinCounter.text = "SKINS " + currentAvailable + "/" + skinNumber;

    }





    // CLICK SKIN
    // This function is activated by the button of each model.

    public void ClickSkinButton(int clickedButton)
    {

        clickedSkinIndex = clickedButton;


        // A "new" skin becomes "available" on its first click, which clears its NEW! label in the
        // refresh below. Any other state only triggers the refresh.
        switch (GameManager.skinStates[clickedButton])
        {
            case "locked":
                RefreshShopPopup();
                popupWindow.SetActive(true);
                break;
            case "available":
                SetSkin(clickedButton);
                break;
            case "new":
                GameManager.skinStates[clickedSkinIndex] = "available";
                SetSkin(clickedButton);
                break;
        }

        RefreshShopButtons(false);
    }

    public void ClickUnlockSkin()
    {

        Debug.Log("Clicked BUY skin button - trying to buy skin n:" + clickedSkinIndex);

        string stringToParse = skinUnlocks[clickedSkinIndex];

        // Only coin rules take a payment, subtracted by passing a negative amount to
        // IncreaseCoins. Other rules unlock at no cost, and the buy button is only interactable
        // when RefreshShopPopup saw progress 1.
        switch (stringToParse.Substring(0, 5))
        {
            case "coins":
                int priceNumberToCheck = int.Parse(
        System.Text.RegularExpressions.Regex.Replace(stringToParse, "[^0-9]", ""));
                gameManager.IncreaseCoins(-priceNumberToCheck);
                break;
        }

        Debug.Log("Buy skin: successful");

        GameManager.skinStates[clickedSkinIndex] = "new";

        Debug.Log("SKIN SHOP MENU > Unlocked Skin, About to save");
        gameManager.Save();






        RefreshShopButtons(true);
        RefreshSkinCounter();
        ClickClosePopupButton();
        SetSkin(clickedSkinIndex);

        // PLAY PARTICLE
        Transform particlePosition = skinButtons[clickedSkinIndex].GetComponent<ShopButton>().slotForModel;
        // The unlock particle is placed at the bought skin's button slot, shifted 4 units along
        // negative z.
        particle_UnlockSkin.transform.position = particlePosition.position + new Vector3(0f, 0f, -4f);


        particle_UnlockSkin.SetActive(true);

        if (!GameManager.hapticsDisabled)
        {
            MMVibrationManager.Haptic(HapticTypes.Success);
        }

    }


    /// <summary>
    /// Scales a UI element linearly from 2 down to 1 over half a second, updating once per frame.
    /// At 0.25 seconds the percent is 0.5 and the scale is 1.5. The final pass clamps percent to 1,
    /// so it ends at normal size.
    /// </summary>
    private IEnumerator BounceUI(RectTransform uiToBounce)
    {
        float completeTime = 0.5f;
        float currentTime = 0;
        bool done = false;

        Vector3 initSize = new Vector3(2f, 2f, 2f);

        Debug.Log("BOUNCE UI START");

        while (!done)
        {
            float percent = Mathf.Abs(currentTime / completeTime);

            if (percent >= 1)
            {
                percent = 1;
                done = true;
            }

            uiToBounce.localScale = Vector3.Lerp(initSize, Vector3.one, percent);

            currentTime += Time.deltaTime;
            //Yield to the next frame
            yield return new WaitForEndOfFrame();
        }
    }

}
