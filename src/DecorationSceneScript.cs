/*
 * Drives the cookie decoration screen, where the player adds icing, nuts, sprinkles and fruit to
 * the cookie. Each category button sets currentMode, slides the popup out and, through Invoke,
 * fills the grid from the matching GameManager list before sliding the popup back in. Tapping a
 * grid cell either sends a locked item to the store or loads the item's texture onto that
 * category's cookie layer, marks the category done and resets currentMode to -1. The next button
 * appears once enough picks are made, and nextButtonCallback plays the end-of-scene tweens with
 * the rate panel. While the store popup is open the button colliders are off, and Update turns
 * them back on whenever GameManager reports the store closed.
 */
using UnityEngine;

public class DecorationSceneScript : BaseMenu {
	/// <summary>
	/// Counts every applied pick in gridItemClicked, repeats included, so picking icing twice
	/// already reaches the threshold of 2 that shows the next button.
	/// </summary>
	private int countItems=0;
	public GameObject nextButton;

	public GameObject rateUsPanel;
	
	public AudioClip endMusic;
	public AudioClip swapItem;
	public AudioClip buttonClick;
	public GameObject Cookies;
	/// <summary>
	/// Objects whose BoxCollider, when present, is switched by enableButtons and disableButtons;
	/// entries without one are skipped.
	/// </summary>
	public GameObject [] buttonsList;
	public GameObject [] gridItems;
	/// <summary>
	/// Index-matched to gridItems: addLocks shows lock i only when grid item i's Decoration is
	/// locked, so this array needs at least as many entries as gridItems.
	/// </summary>
	public GameObject [] gridItemsLocks;
	/// <summary>
	/// Cookie layers by index as gridItemClicked uses them: 0 fruit, 1 nut, 2 icing, 3 sprinkle.
	/// </summary>
	public GameObject [] InGameObjects;	
	public GameObject PopUp;
	/// <summary>
	/// Category buttons by index: 0 icing, 1 nut, 2 sprinkle, 3 fruit; removeItemButtons and
	/// gridItemClicked depend on this order and on at least four entries.
	/// </summary>
	public GameObject [] ingredientsButtons;
	public GameObject [] endSceneButtons;
	public GameObject frame;
	
	/// <summary>
	/// Static and shared: -1 means no category is open, and a category button acts only when its
	/// mode differs from this value.
	/// </summary>
	public static int currentMode;	
	public static int MODE_ICING = 1;
	public static int MODE_NUT = 2;
	public static int MODE_SPRINKLE = 3;
	public static int MODE_FRUIT = 4;
		
	public static bool isSceneDone = false;
	bool isSprinkleDone = false;
	bool isIcingDone = false;
	bool isNutDone = false;
	bool isFruitDone = false;
	
	void Start () {	
		UniversalAnalytics.LogScreenView("Decoration Screen");
		// The cookie texture is found by the selected flavour's name, so GameManager must already
		// hold a selected flavour when this scene starts.
		Cookies.GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/cookies/"+GameManager.Instance.selectedFlavour.name) as Texture;
		// No category is open yet, so the first tap on any category button opens the grid.
		currentMode = -1;
	}
	
	/// <summary>
	/// Runs at the end of populateGrid, after the cells' Decoration components are refreshed, so
	/// the lock icons follow the current category's lock flags.
	/// </summary>
	void addLocks(){
		for (int i = 0; i < gridItems.Length; i++) {
			if(gridItems[i].GetComponent<Decoration>().isLocked){
				gridItemsLocks[i].SetActive(true);
			}
			else{
				gridItemsLocks[i].SetActive(false);
			}
		}
	}
	
	void Update(){
		if(Input.GetKeyDown (KeyCode.Escape)){
			audio.Stop();
			MenuManager.Instance.PushMenu(GameManager.GameState.MixtureScene);
		}
		// Runs every frame while the store is closed, putting back the colliders that
		// StoreButtonClicked turned off.
		if(!GameManager.Instance.isStoreOpen){
			enableButtons();
		}		
	
		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}	
	}
	
	

	/// <summary>
	/// A tap on the category already open only logs. Otherwise the popup slides out, the grid
	/// refill is scheduled (at once for icing, after 1 s for the other three) and the popup slides
	/// back in after 1 s.
	/// </summary>
	public void IcingButtonClicked ()
	{
		if (currentMode != MODE_ICING)
		{
			transform.audio.PlayOneShot (buttonClick);
			PopUp.GetComponent<TweenPosition>().PlayReverse();
			currentMode = MODE_ICING;
			// Clearing the store flag lets Update re-enable the colliders that StoreButtonClicked
			// turned off.
			GameManager.Instance.isStoreOpen = false;
			Invoke ("populateGrid", 0.0f);
			Invoke ("playPopUpTween", 1.0f);
		}
		Debug.Log ("Icing button Clicked");
	}

	public void NutButtonClicked ()
	{
		if (currentMode != MODE_NUT)
		{
			transform.audio.PlayOneShot (buttonClick);
			PopUp.GetComponent<TweenPosition>().PlayReverse();
			currentMode = MODE_NUT;
			GameManager.Instance.isStoreOpen = false;
			Invoke ("populateGrid", 1.0f);
			Invoke ("playPopUpTween", 1.0f);
		}
		Debug.Log ("Nut button Clicked");
	}

	public void SprinkleButtonClicked ()
	{
		if (currentMode != MODE_SPRINKLE)
		{
			transform.audio.PlayOneShot (buttonClick);
			PopUp.GetComponent<TweenPosition>().PlayReverse();
			currentMode = MODE_SPRINKLE;
			GameManager.Instance.isStoreOpen = false;
			Invoke ("populateGrid", 1.0f);
			Invoke ("playPopUpTween", 1.0f);
		}
		Debug.Log ("Sprinkle button Clicked");
	}

	public void FruitButtonClicked ()
	{
		if (currentMode != MODE_FRUIT)
		{
			transform.audio.PlayOneShot (buttonClick);
			PopUp.GetComponent<TweenPosition>().PlayReverse();
			currentMode = MODE_FRUIT;
			GameManager.Instance.isStoreOpen = false;
			Invoke ("populateGrid", 1.0f);
			Invoke ("playPopUpTween", 1.0f);
		}
		Debug.Log ("Fruit button Clicked");
	}
	
	/// <summary>
	/// Retargets each category button's position tween to y = 900 at its current x and z over 2 s
	/// and plays its scale tween; the position tweens are switched off 0.7 s later by
	/// disableItemButtons.
	/// </summary>
	void removeItemButtons(){
		ingredientsButtons[0].GetComponent<TweenPosition>().ResetToBeginning();
		ingredientsButtons[1].GetComponent<TweenPosition>().ResetToBeginning();
		ingredientsButtons[2].GetComponent<TweenPosition>().ResetToBeginning();
		ingredientsButtons[3].GetComponent<TweenPosition>().ResetToBeginning();
		ingredientsButtons[0].GetComponent<TweenPosition>().to = new Vector3(ingredientsButtons[0].transform.localPosition.x,900,ingredientsButtons[0].transform.localPosition.z);
		ingredientsButtons[1].GetComponent<TweenPosition>().to = new Vector3(ingredientsButtons[1].transform.localPosition.x,900,ingredientsButtons[1].transform.localPosition.z);
		ingredientsButtons[2].GetComponent<TweenPosition>().to = new Vector3(ingredientsButtons[2].transform.localPosition.x,900,ingredientsButtons[2].transform.localPosition.z);
		ingredientsButtons[3].GetComponent<TweenPosition>().to = new Vector3(ingredientsButtons[3].transform.localPosition.x,900,ingredientsButtons[3].transform.localPosition.z);
		ingredientsButtons[0].GetComponent<TweenPosition>().duration = 2;
		ingredientsButtons[1].GetComponent<TweenPosition>().duration = 2;
		ingredientsButtons[2].GetComponent<TweenPosition>().duration = 2;
		ingredientsButtons[3].GetComponent<TweenPosition>().duration = 2;
		ingredientsButtons[0].GetComponent<TweenScale>().PlayForward();
		ingredientsButtons[1].GetComponent<TweenScale>().PlayForward();
		ingredientsButtons[2].GetComponent<TweenScale>().PlayForward();
		ingredientsButtons[3].GetComponent<TweenScale>().PlayForward();
		Invoke("disableItemButtons",0.7f);
	}
	
	void disableItemButtons(){
		ingredientsButtons[0].GetComponent<TweenPosition>().enabled = false;
		ingredientsButtons[1].GetComponent<TweenPosition>().enabled = false;
		ingredientsButtons[2].GetComponent<TweenPosition>().enabled = false;
		ingredientsButtons[3].GetComponent<TweenPosition>().enabled = false;
	}
	
	/// <summary>
	/// The popup slides out in both branches; a locked item opens the store instead of being
	/// applied, and StoreButtonClicked leaves currentMode at -1.
	/// </summary>
	public void gridItemClicked(Decoration item){
		PopUp.GetComponent<TweenPosition>().PlayReverse();
		if(item.isLocked){
			StoreButtonClicked();
			return;
		}
		audio.PlayOneShot(swapItem);
		// Each branch stops that category's button tween, shows its cookie layer and loads the
		// item texture from the category folder by item.imageName; a repeat pick replaces the
		// texture and still increments countItems.
		if (currentMode == MODE_FRUIT)
		{
			ingredientsButtons[3].GetComponent<TweenPosition>().enabled = false;
			InGameObjects[0].SetActive(true);
			InGameObjects[0].GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/DecorationItems/fruit/"+item.imageName) as Texture;
			isFruitDone = true;
			countItems++;
		}
		else if (currentMode == MODE_NUT)
		{
			ingredientsButtons[1].GetComponent<TweenPosition>().enabled = false;
			InGameObjects[1].SetActive(true);
			InGameObjects[1].GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/DecorationItems/nut/"+item.imageName) as Texture;
			isNutDone = true;
			countItems++;

		}
		else if (currentMode == MODE_ICING)
		{
			ingredientsButtons[0].GetComponent<TweenPosition>().enabled = false;
			InGameObjects[2].SetActive(true);
			InGameObjects[2].GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/DecorationItems/icing/"+item.imageName) as Texture;
			isIcingDone = true;
			countItems++;
		}
		else if (currentMode == MODE_SPRINKLE)
		{
			ingredientsButtons[2].GetComponent<TweenPosition>().enabled = false;
			InGameObjects[3].SetActive(true);
			InGameObjects[3].GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/DecorationItems/sprinkle/"+item.imageName) as Texture;
			isSprinkleDone = true;
			countItems++;
		}
		// Example: icing then nut gives countItems = 2, so the next button shows while fruit and
		// sprinkle are still undone.
		if((isFruitDone && isNutDone && isIcingDone && isSprinkleDone) || countItems>=2){
			baseButtonsMenu.showNextButton();
		}	
		Debug.Log ("Fruit button Clicked");	
		// Closing the mode lets the same category button be tapped again to reopen the grid.
		currentMode = -1;
	}
	
	void playPopUpTween(){
		PopUp.GetComponent<TweenPosition>().PlayForward();
	}
	
	/// <summary>
	/// Runs through Invoke, so it reads currentMode when it fires, not when the button was tapped.
	/// For cell i it copies entry i of the category's GameManager list into the cell's Decoration
	/// with makeClone, then loads grid image i+1 from the category folder; for example, fruit cell
	/// 0 loads fruit image 1. Each list needs at least gridItems.Length entries.
	/// </summary>
	void populateGrid(){
		string mode = null;
		if(currentMode == MODE_FRUIT){
			Debug.Log ("fruit");
			mode = "fruit";
		}
		else if( currentMode == MODE_ICING ){
			Debug.Log ("icing");
			mode = "icing";
		}
		else if( currentMode == MODE_SPRINKLE ){
			Debug.Log ("sprinkle");
			mode = "sprinkle";
		}
		else if(currentMode == MODE_NUT){
			Debug.Log ("nut");
			mode = "nut";
		}		
		for (int i = 0; i < gridItems.Length; i++) {
			if(currentMode == MODE_FRUIT){
				Decoration d = gridItems[i].GetComponent<Decoration>();
				GameManager.Instance.FruitsList[i].makeClone(ref d);
			}
			else if(currentMode == MODE_ICING){
				Decoration d = gridItems[i].GetComponent<Decoration>();
				GameManager.Instance.IcingList[i].makeClone(ref d);
			}
			else if(currentMode == MODE_SPRINKLE){
				Decoration d = gridItems[i].GetComponent<Decoration>();
				GameManager.Instance.SprinklesList[i].makeClone(ref d);
			}
			else if(currentMode == MODE_NUT){
				Decoration d = gridItems[i].GetComponent<Decoration>();
				GameManager.Instance.NutList[i].makeClone(ref d);
			}			
			gridItems[i].GetComponent<UITexture>().mainTexture = Resources.Load("6_DecorationScene/DecorationGridItems/" + mode + "/"+(i+1)) as Texture;
			gridItems[i].GetComponent<UITexture>().MakePixelPerfect();
		}
		addLocks();
	}

	/// <summary>
	/// The isStoreOpen guard stops repeat taps from pushing the store popup twice; the click sound
	/// plays either way. The colliders stay off until isStoreOpen is false again, when Update
	/// restores them.
	/// </summary>
	public void StoreButtonClicked ()
	{
		currentMode = -1;
		if (!GameManager.Instance.isStoreOpen)
		{
			GameManager.Instance.isStoreOpen = true;
			MenuManager.Instance.PushMenu(GameManager.GameState.StorePopUp);
			disableButtons();
		}
		AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
	}	
	
	/// <summary>
	/// Slides the popup out and clears the mode so the next category tap opens the grid again.
	/// </summary>
	public void crossButtonCallback ()
	{
		transform.audio.PlayOneShot (buttonClick);
		Debug.Log ("crossButtonCallback  Clicked");
		PopUp.GetComponent<TweenPosition>().PlayReverse();
		currentMode = -1;
		// A category tapped less than 1 s ago must not fill the grid or bring the popup back.
		CancelInvoke ("populateGrid");
		CancelInvoke ("playPopUpTween");
	}
	public void shareButtonCallback ()
	{
		Debug.Log ("shareButtonCallback  Clicked");
	}	
	
	public void OnrateUSYesClicked()
	{
		// Opens the fixed store link through Application.OpenURL; the rate panel stays open.
		Application.OpenURL ("market://details?id=com.example.cookiemaker");
	}
	
	/// <summary>
	/// No and Later both only hide the panel; neither records the choice here.
	/// </summary>
	public void OnrateUSNoClicked()
	{
		rateUsPanel.SetActive(false);
	}
	
	public void OnrateUSLaterClick()
	{
		rateUsPanel.SetActive(false);
	}
	
	void AdsDelaycallback()
	{
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
	}
	
	/// <summary>
	/// Ends the scene in place rather than pushing a new menu: shows the rate panel, schedules an
	/// ad 0.5 s later, stops the scene audio, sends the category buttons off-screen, plays the
	/// frame and end-button tweens, then hides the next button.
	/// </summary>
	public void nextButtonCallback ()
	{	
		rateUsPanel.SetActive(true);
		Invoke ("AdsDelaycallback", 0.5f);
		Debug.Log ("nextButtonCallback button Clicked");
		transform.audio.Stop();
		removeItemButtons();
		frame.SetActive(true);
		endSceneButtons[0].GetComponent<TweenPosition>().Play();
		endSceneButtons[1].GetComponent<TweenPosition>().Play();
		frame.GetComponent<TweenScale>().PlayForward();
		frame.GetComponent<TweenRotation>().PlayForward();
		baseButtonsMenu.nextButton.SetActive(false);
	}
	
		/// <summary>
		/// Called every frame from Update while the store is closed; it only sets enabled flags, so
		/// repeating it changes nothing further. The four base buttons are expected to carry a
		/// BoxCollider, unlike buttonsList entries, which are null-checked.
		/// </summary>
		public void enableButtons()
	{
		if (buttonsList != null)
		{
			for (int i = 0; i < buttonsList.Length; i++)
			{
				BoxCollider bc = buttonsList[i].GetComponent<BoxCollider>();
				if (bc != null)
				{
					bc.enabled = true;
				}
			}
		}
		
		baseButtonsMenu.MenuButton.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.HomeButton.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.SoundButton.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.ReplayButton.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Counterpart of enableButtons, called when the store popup opens so taps cannot reach the
	/// scene beneath it.
	/// </summary>
	public void disableButtons()
	{
		if (buttonsList != null)
		{
			for (int i = 0; i < buttonsList.Length; i++)
			{
				BoxCollider bc = buttonsList[i].GetComponent<BoxCollider>();
				if (bc != null)
				{
					bc.enabled = false;
				}
			}
		}
		
		baseButtonsMenu.MenuButton.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.HomeButton.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.SoundButton.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.ReplayButton.GetComponent<BoxCollider>().enabled = false;
	}
	
}
