/*
 * Switches the screen between gameplay and a settings view by toggling two cameras and canvases.
 * PlayerController is disabled while settings are open, and closing saves through GameManager. It
 * also drives the privacy, restore and haptics buttons, and reveals a cheat panel after ten cheat
 * clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class SettingsMenu : MonoBehaviour {

	public PlayerController playerController;
	public GameManager gameManager;

	Camera mainCam;
	public Camera settingsCam;
	public GameObject mainCanvas;
	public Canvas settingsCanvas;
	private Canvas noAdsCanvas;

    public Button privacyButton;
    public Button hapticsButton;
    public Sprite hapticSprite_Enabled;
    public Sprite hapticSprite_Disabled;

    int cheatClickCount;
	int clicksToCheat;
	public GameObject cheatsToDisplay;

	public GameObject swipeAnimParent;

	// Use this for initialization
	void Start () {
		mainCam = Camera.main;
        mainCam.enabled = true;

        mainCanvas.SetActive(true);
        settingsCam.enabled = false;
        settingsCanvas.enabled = false;

		clicksToCheat = 10;

        // The no-ads canvas is looked up by tag only once, here. If it is absent now, opening and
        // closing settings leave it alone.
        GameObject noAdsCanvasObject = GameObject.FindWithTag("NoAdsCanvas");
        if (noAdsCanvasObject != null)
        {
            noAdsCanvas = noAdsCanvasObject.GetComponent<Canvas>();
        }

        // The privacy button becomes clickable only when the callback reports that GDPR applies.
        VoodooSauce.RequestGdprApplicability(isApplicable =>
        {
            privacyButton.interactable = isApplicable;
        }
        );
        VoodooSauce.ShowGDPRBanner();

        bool hapticsSupported = MMVibrationManager.HapticsSupported();
        // On devices without haptics the button is disabled, but its sprite still shows the stored
        // GameManager.hapticsDisabled flag.
        hapticsButton.interactable = hapticsSupported;
        RefreshHapticButton();

    }

    public void ClickOpenSettings()
    {
        settingsCam.enabled = true;
        settingsCanvas.enabled = true;

        mainCam.enabled = false;
        mainCanvas.SetActive(false);

        playerController.enabled = false;

        if (noAdsCanvas != null)
        {
            noAdsCanvas.enabled = false;
        }


        gameManager.HideCP();

    }

    public void ClickCloseSettings()
    {
        settingsCam.enabled = false;
        settingsCanvas.enabled = false;

        mainCam.enabled = true;
        mainCanvas.SetActive(true);

        playerController.enabled = true;

        if (noAdsCanvas != null)
        {
            noAdsCanvas.enabled = true;
        }

        gameManager.Save();
    }

    public void Click_PrivacyButton()
    {
        VoodooSauce.ShowGDPRSettings();
    }

    public void Click_RestoreButton()
    {
        VoodooSauce.RestorePurchases();
    }

    public void Click_HapticsButton()
    {
        // This static flag is what SkinShop checks before vibrating on an unlock.
        GameManager.hapticsDisabled = !GameManager.hapticsDisabled;
        RefreshHapticButton();
    }

    private void RefreshHapticButton()
    {
        if (GameManager.hapticsDisabled)
        {
            hapticsButton.gameObject.GetComponent<Image>().sprite = hapticSprite_Disabled;
        }
        else
        {
            hapticsButton.gameObject.GetComponent<Image>().sprite = hapticSprite_Enabled;
        }
    }


    public void ClickCheatButton ()
	{
		cheatClickCount += 1;
		// After clicksToCheat presses (ten) the counter resets, so another reveal needs ten more.
		// Closing settings here restores the main view and saves.
		if (cheatClickCount >= clicksToCheat) {

			cheatsToDisplay.SetActive(true);
			VoodooSauce.HideCrossPromo();
			swipeAnimParent.SetActive(false);

			cheatClickCount = 0;
			ClickCloseSettings ();
		
		}


	}


	
}
