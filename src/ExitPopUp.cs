using UnityEngine;

public class ExitPopUp : BaseMenu {

	// Use this for initialization
	void Start () {
		// Pauses on open; only the No button clears it.
		GameManager.Instance.isPaused =true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
	public void ExitPopUpYesBtnCallback()
    { 
		Application.Quit();
    }
    
    public void ExitPopUpNoBtnCallback()
    {
		MenuManager.Instance.PopMenu();
		GameManager.Instance.isPaused =false;
		// Clears the back flag so the main menu store button works again.
		MenuManager.Instance.isBackBtnPressed = false;
    }
}
