/*
 * Runs the home screen. On start it logs a screen view and shows the consent popup until the
 * player has accepted it once, which is tracked by the isGDPRInit preference as 0 or 1. Button
 * handlers log analytics events and then start play, open the store, open the wheel or open
 * external pages. The store path disables the menu colliders while the store popup is up, and
 * enableButtons turns them back on.
 */
using UnityEngine;

public class MainMenuScene : BaseMenu
{
    bool isFeedbackPressed;
    public GameObject gdprPopup;
    public AudioClip buttonClick;
    public GameObject[] buttonsList;

	// Use this for initialization
	void Start()
	{
		UniversalAnalytics.LogScreenView("Home Screen");

        // The first run stores 0, so the popup appears until OnOkClicked writes 1.
        if(!PlayerPrefs.HasKey("isGDPRInit"))
        {
            PlayerPrefs.SetInt("isGDPRInit", 0);
        }

        int gdprState = PlayerPrefs.GetInt("isGDPRInit");

        if (gdprState == 1)
        {
            gdprPopup.SetActive(false);
        }
        else
        {
            gdprPopup.SetActive(true);
        }
	}

    public void OnPrivacyClick()
    {
        // Opens the privacy page in the device browser.
        Application.OpenURL("https://sites.google.com/view/eldenex");
    }


    public void OnOkClicked()
    {
        PlayerPrefs.SetInt("isGDPRInit", 1);
        gdprPopup.SetActive(false);
    }

	// Update is called once per frame
	void Update()
	{
	
	}

    public void PlayButtonClicked()
    {
        UniversalAnalytics.LogEvent("GAMEPLAY", "BUTTON", "PLAY", 0);

        MenuManager.Instance.PushMenu(GameManager.GameState.DryIngredientsScene);
        Debug.Log("Play button Clicked");
        AudioSource.PlayClipAtPoint(buttonClick, new Vector3(0, 0, 0));
    }

    public void MoreFunButtonClicked()
    {
        // Only logs two events and plays the click; no screen is opened.
        UniversalAnalytics.LogEvent("GAMEPLAY", "BUTTON", "MOREFUN", 0);

        UniversalAnalytics.LogEvent("NETWORKING", "SHARE", "MOREFUN", 0);

        Debug.Log("more fun called");
        AudioSource.PlayClipAtPoint(buttonClick, new Vector3(0, 0, 0));
    }

    public void YesFeedbackButtonClicked()
    {
        // Opens the app's page in the device's store app through a market link.
        Application.OpenURL("market://details?id=" + "com.example.cookiemaker");


    }
    
    public void StoreButtonClicked()
    {
        UniversalAnalytics.LogEvent("GAMEPLAY", "BUTTON", "STORE", 0);
        // The store opens only if it is not already open, no back press is being handled and
        // isFeedbackPressed is false; the click sound and the log happen regardless.
        if (!GameManager.Instance.isStoreOpen && !MenuManager.Instance.isBackBtnPressed && !isFeedbackPressed)
        {
            GameManager.Instance.isStoreOpen = true;
            MenuManager.Instance.PushMenu(GameManager.GameState.StorePopUp);
            disableButtons();
        }

        AudioSource.PlayClipAtPoint(buttonClick, new Vector3(0, 0, 0));

        Debug.Log("store called");
    }

    public void DailyBonusButtonClicked()
    {
        UniversalAnalytics.LogEvent("DAILYBONUS", "CLICK", "DB_BUTTON", 0);
        // The wheel object is held by GameManager; activating it is all this handler does besides
        // logging.
        GameManager.Instance.dailyBonusWheel.SetActive(true);
        Debug.Log("dailybonus called");
    }
    
    public void PrivacyButtonClicked()
    {
        AudioSource.PlayClipAtPoint(buttonClick, new Vector3(0, 0, 0));
        UniversalAnalytics.LogEvent("GAMEPLAY", "BUTTON", "PRIVACYPOLICY", 0);
        Debug.Log("privacy called");
    }

    public void enableButtons()
    {
        if (buttonsList != null)
        {
            for (int i = 0; i < buttonsList.Length; i++)
            {
                BoxCollider button = buttonsList[i].gameObject.GetComponent<BoxCollider>();
                if (button != null)
                {
                    button.enabled = true;
                }
            }
        }
    }

    public void RestoreCallback()
    {

    }

    public void disableButtons()
    {
        if (buttonsList != null)
        {
            for (int i = 0; i < buttonsList.Length; i++)
            {
                BoxCollider button = buttonsList[i].gameObject.GetComponent<BoxCollider>();
                if (button != null)
                {
                    button.enabled = false;
                }
            }
        }
    }
}
