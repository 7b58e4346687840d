/*
 * Drives the flavour-choosing scene. Each flavour button handler applies its own guards, then
 * stores the chosen flavour from GameManager.FlavoursList, switches to spoon mode, fades in the
 * spoon and loads the in-bowl and final-mixture textures named after the flavour. fillGrid mirrors
 * the lock state of the three lockable flavours onto their buttons and lock icons, and a locked
 * button opens the store instead. While the store is closed, Update refreshes locks and re-enables
 * buttons every frame, so purchases show up once the store popup closes. The static isSceneDone
 * flag, set outside this class, brings up the next button leading to the mixture scene.
 */
using UnityEngine;

public class FlavourSceneScript : BaseMenu
{
	public GameObject[] inPanIngredients;
	public GameObject spoon;
	public GameObject progressBar;
	public GameObject[] lockObjects;

	/// <summary>
	/// The scene starts in flavour mode; the first accepted pick slides the progress bar in and
	/// switches to spoon mode, so later accepted picks skip the slide.
	/// </summary>
	public static int MODE_FLAVOUR = 1;
	public static int MODE_SPOON = 4;

	public static int currentMode;

	public GameObject[] buttonsList;
	public GameObject[] ingredientsButtons;
	public AudioClip buttonClick;
	/// <summary>
	/// Static so other scripts can mark the scene finished; Start resets it on each entry.
	/// </summary>
	public static bool isSceneDone;

	// Use this for initialization
	void Start()
	{
		UniversalAnalytics.LogScreenView("Flavour Screen");
		currentMode = MODE_FLAVOUR;
		isSceneDone = false; 
		fillGrid();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.EggsButterScene);
		}

		if (!GameManager.Instance.isStoreOpen)
		{
			// Runs every frame while the store is closed, so locks bought in the store appear as
			// soon as it closes and the colliders disabled on opening come back.
			fillGrid();
			enableButtons();
		}

		// The visibility check makes showNextButton run only once per reveal.
		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}
	}

	/// <summary>
	/// Stops the scale tween on every ingredient button once a flavour is picked; each button must
	/// carry a TweenScale.
	/// </summary>
	void stopScaleTweens()
	{
		for (int i = 0; i < ingredientsButtons.Length; i++)
		{
			ingredientsButtons[i].GetComponent<TweenScale>().enabled = false;
		}
	}

	public void AlmondButtonClicked()
	{
		// Almond uses button slot 0 and FlavoursList[1]; a locked almond opens the store instead
		// of being selected.
		if (ingredientsButtons[0].GetComponent<Decoration>().isLocked)
		{
			StoreButtonClicked();
			return;
		}
		// A pick is refused once the progress bar value is no longer zero, whatever the mode.
		if (progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}

		stopScaleTweens();
		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}

		audio.PlayOneShot(buttonClick);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[1];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		// Textures are found by flavour name under the in-bowl and final-mixture resource folders;
		// the bowl layer is shown and faded in now, while the final-mixture layer only gets its
		// texture here.
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();

		Debug.Log("AlmondButtonClicked");
	}

	public void CherryButtonClicked()
	{
		// Cherry uses button slot 1 and FlavoursList[2], with the same lock and progress checks as
		// almond.
		if (ingredientsButtons[1].GetComponent<Decoration>().isLocked)
		{
			StoreButtonClicked();
			return;
		}
		if (progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}

		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}

		audio.PlayOneShot(buttonClick);
		stopScaleTweens();
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[2];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();

		Debug.Log("Butter button Clicked");
	}

	public void ChocolateChipButtonClicked()
	{
		// Chocolate chip maps to FlavoursList[0] and has no lock check; the scale tweens stop even
		// when the pick is then refused.
		stopScaleTweens();
		Debug.Log("ChocolateChip button Clicked");
		if (progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}

		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}

		currentMode = MODE_SPOON;

		audio.PlayOneShot(buttonClick);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[0];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();
	}

	public void PeanutButtonClicked()
	{
		stopScaleTweens();
		// Unlike almond, a peanut pick is refused only in spoon mode with nonzero progress, so in
		// flavour mode it always goes through; peanut uses FlavoursList[3] and has no lock check.
		if (currentMode != MODE_FLAVOUR && progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}
		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}
		audio.PlayOneShot(buttonClick);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[3];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();
		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();
		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();

		Debug.Log("Vanilla button Clicked");

	}

	public void WalnutButtonClicked()
	{
		// Walnut uses button slot 4 and FlavoursList[4].
		if (ingredientsButtons[4].GetComponent<Decoration>().isLocked)
		{
			StoreButtonClicked();
			return;
		}
		// Same mode-dependent guard as peanut: a nonzero progress value blocks the pick only
		// outside flavour mode.
		if (currentMode != MODE_FLAVOUR && progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}
		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}

		stopScaleTweens();
		audio.PlayOneShot(buttonClick);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[4];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();

		Debug.Log("Walnut button Clicked");
	}

	public void WhiteChocolateChipButtonClicked()
	{
		// White chocolate chip maps to FlavoursList[5], has no lock check and is refused whenever
		// progress is nonzero.
		if (progressBar.GetComponent<UIProgressBar>().value != 0)
		{
			return;
		}

		if (currentMode == MODE_FLAVOUR)
		{
			progressBar.GetComponentInChildren<TweenPosition>().PlayForward();
		}

		stopScaleTweens();
		audio.PlayOneShot(buttonClick);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[5];
		currentMode = MODE_SPOON;
		spoon.GetComponent<TweenAlpha>().PlayForward();
		inPanIngredients[0].SetActive(true);
		inPanIngredients[0].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/ingredientsInBowl/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[0].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[1].GetComponent<UITexture>().mainTexture = Resources.Load("3_FlavourScene/finalMixture/" + GameManager.Instance.selectedFlavour.name) as Texture;
		inPanIngredients[1].GetComponent<UITexture>().MakePixelPerfect();

		inPanIngredients[0].GetComponent<TweenAlpha>().PlayForward();

		Debug.Log("WhiteChocolateChip button Clicked");

	}

	/// <summary>
	/// Only almond, cherry and walnut can be locked. Each button's Decoration is passed to
	/// makeClone of the matching flavour, and its isLocked then decides whether lock icon 0, 1 or 2
	/// is shown.
	/// </summary>
	public void fillGrid()
	{
		Decoration almond = ingredientsButtons[0].GetComponent<Decoration>();
		((Decoration)GameManager.Instance.FlavoursList[1]).makeClone(ref almond);
		Decoration cherry = ingredientsButtons[1].GetComponent<Decoration>();
		((Decoration)GameManager.Instance.FlavoursList[2]).makeClone(ref cherry);
		Decoration walnut = ingredientsButtons[4].GetComponent<Decoration>();
		((Decoration)GameManager.Instance.FlavoursList[4]).makeClone(ref walnut);

		if (almond.isLocked)
		{
			lockObjects[0].SetActive(true);
		}
		else
		{
			lockObjects[0].SetActive(false);
		}
		if (cherry.isLocked)
		{
			lockObjects[1].SetActive(true);
		}
		else
		{
			lockObjects[1].SetActive(false);
		}
		if (walnut.isLocked)
		{
			lockObjects[2].SetActive(true);
		}
		else
		{
			lockObjects[2].SetActive(false);
		}
	}

	public void StoreButtonClicked()
	{
		// The store flag keeps a second click from pushing another store popup; the click sound
		// plays either way.
		if (!GameManager.Instance.isStoreOpen)
		{
			GameManager.Instance.isStoreOpen = true;
			MenuManager.Instance.PushMenu(GameManager.GameState.StorePopUp);
			// The colliders stay off until Update sees the store flag cleared and calls
			// enableButtons.
			disableButtons();
		}
		AudioSource.PlayClipAtPoint(buttonClick, new Vector3(0, 0, 0));
	}

	public void nextButtonCallback()
	{
		audio.PlayOneShot(buttonClick);
		Debug.Log("nextButtonCallback button Clicked");
		MenuManager.Instance.PushMenu(GameManager.GameState.MixtureScene);
	}

	public void enableButtons()
	{
		// Entries without a BoxCollider are skipped; the four shared buttons from the base menu
		// are expected to have one.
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
		baseButtonsMenu.MenuButton.gameObject.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.HomeButton.gameObject.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.SoundButton.gameObject.GetComponent<BoxCollider>().enabled = true;
		baseButtonsMenu.ReplayButton.gameObject.GetComponent<BoxCollider>().enabled = true;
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
		baseButtonsMenu.MenuButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.HomeButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.SoundButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		baseButtonsMenu.ReplayButton.gameObject.GetComponent<BoxCollider>().enabled = false;
	}
}
