/*
 * Store pop-up shown through MenuManager. Start sets GameManager.isStoreOpen, and the close and
 * unlock buttons each clear it, play the panel's TweenPosition backwards and pop the menu. The
 * unlock callbacks differ only in their log text.
 */
using UnityEngine;

public class StorePopUp : BaseMenu{

	// Use this for initialization
	void Start () {
		GameManager.Instance.isStoreOpen = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ExitPopUpYesBtnCallback()
	{
		// The Yes button of the exit prompt ends the application; the No button below does
		// nothing.
		Application.Quit();
	}
	
	public void ExitPopUpNoBtnCallback()
	{

	}
	
	public void crossButtonCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		// Reversing the TweenPosition slides the panel back along its tween path before the menu
		// is popped.
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
		Debug.Log("unlockEverythingCallBack");
	}
	
	public void unlockEverythingCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockEverythingCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
	}
	
	public void unlockFlavourCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockFlavourCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
	}
	
	public void unlockFruitsCallBack()
	{	
		// Here the menu is popped before the flag is cleared and the tween reversed; the other
		// callbacks pop last.
		MenuManager.Instance.PopMenu();
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockFruitsCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
	}
	
	public void unlockIcingCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockIcingCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
	}
	
	public void unlockNutCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockNutCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
	}
	
	public void unlockSprinkleCallBack()
	{	
		GameManager.Instance.isStoreOpen = false;
		Debug.Log("unlockSprinkleCallBack");
		transform.GetComponent<TweenPosition>().PlayReverse();
		MenuManager.Instance.PopMenu();
	}
}
