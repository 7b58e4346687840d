/*
 * Runs the pan's dry-ingredient sequence: flour, salt, sugar and baking soda are each dragged into
 * the pan's trigger, locked, moved, tipped and poured with particles and sound, and then the next
 * ingredient is enabled. Progress is tracked in the static DryIngredientSceneScript.currentMode,
 * and each ingredient's isXDone flag stops it from counting twice. Timed Invoke calls chain the
 * steps: OnTriggerEnter calls rotationStarted after 1 second and rotationCompleted after 4.5
 * seconds, and rotationCompleted calls the next mode setter 2 seconds later. After baking soda,
 * spoon mode lets OnTriggerStay fill the progress bar and fade in the mixture until the scene is
 * flagged done.
 */
using UnityEngine;

public class PanColliderScript : MonoBehaviour {

	public GameObject progressBar;
	public GameObject spoon;
	/// <summary>
	/// Indexed by ingredient, matching the collider names checked in OnTriggerEnter: 0 salt, 1
	/// flour, 2 sugar, 3 baking soda.
	/// </summary>
	public GameObject[] inGameIngredients;
	/// <summary>
	/// Pan layers using the same indices as inGameIngredients, faded in while each ingredient
	/// pours; index 4 is the mixture, activated for stirring, whose alpha the spoon raises.
	/// </summary>
	public GameObject[] inPanIngredients;
	public GameObject[] ingredientsButtons;
	/// <summary>
	/// Emitters as used by the pour methods: 0 flour, 1 salt, 2 sugar, 3 baking soda.
	/// </summary>
	public GameObject[] particles;

	private TweenRotation rot;
	/// <summary>
	/// OnTriggerStay advances mixing only while this is false, which lasts from spoonHolded until
	/// spoonReleased.
	/// </summary>
	private bool isSpoonReleased=false;
	public AudioClip sugarPour;
	public AudioClip flourPour;
	public AudioClip saltPour;
	public AudioClip bakingSodaPour;
	public AudioClip mixtureMixing;

	// Use this for initialization
	void Start () {
		TweenRotation rot = inGameIngredients[0].GetComponent<TweenRotation> ();

		// All emitters start off so nothing falls until a pour method turns one on.
		particles[0].GetComponent<ParticleEmitter>().emit=false;
		particles[1].GetComponent<ParticleEmitter>().emit=false;
		particles[2].GetComponent<ParticleEmitter>().emit=false;
		particles[3].GetComponent<ParticleEmitter>().emit=false;
		isSpoonReleased=true;
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Runs 2 seconds after flour's rotationCompleted; gives salt its collider and scale tween so
	/// it can reach the pan, and takes flour's collider away so the used flour cannot trigger
	/// again.
	/// </summary>
	void setSaltMode()
	{
		DryIngredientSceneScript.currentMode = DryIngredientSceneScript.MODE_SALT;
		inGameIngredients [0].GetComponent<TweenScale> ().enabled=true;
		inGameIngredients [0].GetComponent<BoxCollider> ().enabled = true;
		inGameIngredients [1].GetComponent<BoxCollider> ().enabled = false;

	}
	
	/// <summary>
	/// Same hand-over one step later: salt loses its collider and sugar becomes the only ingredient
	/// that can hit the pan.
	/// </summary>
	void setSugarMode()
	{
		DryIngredientSceneScript.currentMode = DryIngredientSceneScript.MODE_SUGAR;
		inGameIngredients [0].GetComponent<BoxCollider> ().enabled = false;
		inGameIngredients [2].GetComponent<BoxCollider> ().enabled = true;
		inGameIngredients [2].GetComponent<TweenScale> ().enabled=true;
	}
	
	void setBakingSodaMode()
	{
		DryIngredientSceneScript.currentMode = DryIngredientSceneScript.MODE_BAKING_SODA;
		inGameIngredients [2].GetComponent<BoxCollider> ().enabled = false;
		inGameIngredients [3].GetComponent<BoxCollider> ().enabled = true;
		inGameIngredients [3].GetComponent<TweenScale> ().enabled=true;
	}
	
	/// <summary>
	/// Entering spoon mode is what lets OnTriggerStay start counting the stirring.
	/// </summary>
	void setSpoonMode()
	{

		inGameIngredients [3].GetComponent<BoxCollider> ().enabled = true;
		DryIngredientSceneScript.currentMode = DryIngredientSceneScript.MODE_SPOON;

		
	}

	/// <summary>
	/// Runs 4.5 seconds after an ingredient enters the pan, once its tilt has played. The current
	/// mode identifies the ingredient that just finished; its ToolController is turned back on, and
	/// the next mode setter is delayed 2 seconds so the mode does not change mid-animation.
	/// </summary>
	public void rotationCompleted()
	{
		if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_FLOUR) {
			// set mode to salt
			inGameIngredients[1].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[1].GetComponent<ToolController> ().enabled=true;

			Invoke("setSaltMode",2);

		} else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SALT) {
			// set mode to sugar
			inGameIngredients[0].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[0].GetComponent<ToolController> ().enabled=true;

			Invoke("setSugarMode",2);


		} else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SUGAR) {
			// set mode to baking soda

			inGameIngredients[2].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[2].GetComponent<ToolController> ().enabled=true;


			Invoke("setBakingSodaMode",2);
		}

		else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_BAKING_SODA) {
			// set mode to spoon
			inPanIngredients[3].GetComponent<TweenAlpha>().Play();
			inGameIngredients[3].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[3].GetComponent<ToolController> ().enabled=true;

			spoon.GetComponent<TweenAlpha>().PlayForward();

			Invoke("setSpoonMode",2);

			progressBar.SetActive (true);
			progressBar.GetComponent<UIProgressBar>().enabled=true;
			inPanIngredients[4].SetActive(true);
			progressBar.GetComponentInChildren<TweenPosition>().Play();
		}

	}

	/// <summary>
	/// Turns all four emitters off, whichever was on, so each pour lasts 1 second from its play
	/// method.
	/// </summary>
	void stopParticles()
	{
		particles[0].GetComponent<ParticleEmitter>().emit=false;
		particles[1].GetComponent<ParticleEmitter>().emit=false;
		particles[2].GetComponent<ParticleEmitter>().emit=false;
		particles[3].GetComponent<ParticleEmitter>().emit=false;

	}

	/// <summary>
	/// Each pour method runs 0.3 seconds after its tilt starts, so the stream begins once the
	/// container is tipping; the clip plays at the world origin.
	/// </summary>
	void playSugarPour()
	{
		particles[2].GetComponent<ParticleEmitter>().emit=true;
		AudioSource.PlayClipAtPoint(sugarPour,new Vector3(0,0,0));
		Invoke ("stopParticles", 1);
	}

	void playFlourPour()
	{
		particles[0].GetComponent<ParticleEmitter>().emit=true;
		AudioSource.PlayClipAtPoint(flourPour,new Vector3(0,0,0));
		Invoke ("stopParticles", 1);
	}

	void playSaltPour()
	{
		particles[1].GetComponent<ParticleEmitter>().emit=true;
		AudioSource.PlayClipAtPoint(saltPour,new Vector3(0,0,0));
		Invoke ("stopParticles", 1);
	}

	void playBakingSodaPour()
	{
		particles[3].GetComponent<ParticleEmitter>().emit=true;
		AudioSource.PlayClipAtPoint(bakingSodaPour,new Vector3(0,0,0));
		Invoke ("stopParticles", 1);
	}

	/// <summary>
	/// Runs 1 second after the ingredient enters, after its move tween. It stops the ingredient's
	/// scale tween so that tween does not run during the tilt, starts the tilt, fades in the
	/// matching pan layer and schedules the pour.
	/// </summary>
	public void rotationStarted()
	{
	
		if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_FLOUR) {
			inGameIngredients[1].GetComponent<TweenScale>().enabled = false;
			inGameIngredients[1].GetComponent<TweenRotation>().PlayForward ();


			inPanIngredients[1].GetComponent<TweenAlpha>().Play();

			Invoke ("playFlourPour", 0.3f);

		} else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SALT) {
			inGameIngredients[0].GetComponent<TweenScale>().enabled = false;
			inGameIngredients[0].GetComponent<TweenRotation> ().Play ();

			inPanIngredients[0].GetComponent<TweenAlpha>().Play();
			Invoke ("playSaltPour", 0.3f);

		} else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SUGAR) {
			inGameIngredients[2].GetComponent<TweenScale>().enabled = false;
			inGameIngredients[2].GetComponent<TweenRotation> ().Play ();
			inPanIngredients[2].GetComponent<TweenAlpha>().Play();
			Invoke ("playSugarPour", 0.3f);


		}
		else if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_BAKING_SODA) {
			inGameIngredients[3].GetComponent<TweenScale>().enabled = false;
			inGameIngredients[3].GetComponent<TweenRotation> ().Play ();
			inPanIngredients[3].GetComponent<TweenAlpha>().Play();
			Invoke ("playBakingSodaPour", 0.3f);
			
		}

	}

	/// <summary>
	/// An ingredient counts only in its own mode and only once: its isXDone flag is set before
	/// anything else, so touching the trigger again during the animation does nothing. Its drag and
	/// ToolController are disabled so the player cannot move it during the scripted pour.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "InGameSalt")
		{
			if(DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SALT)
			{
				if(!DryIngredientSceneScript.isSaltDone)
				{

					Debug.Log("collision with : "+other.name);

					DryIngredientSceneScript.isSaltDone=true;
					inGameIngredients[0].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[0].GetComponent<ToolController>().enabled=false;
					// play move animation
					inGameIngredients[0].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[0].transform.localPosition.x,inGameIngredients[0].transform.localPosition.y,inGameIngredients[0].transform.localPosition.z);
					inGameIngredients[0].GetComponent<TweenPosition>().PlayForward();

					// after x seconds call rotation started
					Invoke("rotationStarted",1);

					// after x seconds call rotation completed
					Invoke("rotationCompleted",4.5f);

				}
			}
		}

		else if(other.name == "InGameFlour")
		{
			if(DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_FLOUR)
			{

				if(!DryIngredientSceneScript.isFlourDone)
				{
					DryIngredientSceneScript.isFlourDone=true;

					Debug.Log("collision with : "+other.name);

					inGameIngredients[1].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[1].GetComponent<ToolController>().enabled=false;

					inGameIngredients[1].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[1].transform.localPosition.x,inGameIngredients[1].transform.localPosition.y,inGameIngredients[1].transform.localPosition.z);
					inGameIngredients[1].GetComponent<TweenPosition>().PlayForward();

					Invoke("rotationStarted",1);
					Invoke("rotationCompleted",4.5f);
				}
			}
		}

		else if(other.name == "InGameSugar")
		{
			if(DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SUGAR)
			{
				if(!DryIngredientSceneScript.isSugarDone)
				{
					DryIngredientSceneScript.isSugarDone=true;
					Debug.Log("collision with : "+other.name);


					inGameIngredients[2].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[2].GetComponent<ToolController>().enabled=false;

					inGameIngredients[2].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[2].transform.localPosition.x,inGameIngredients[2].transform.localPosition.y,inGameIngredients[2].transform.localPosition.z);
					
					inGameIngredients[2].GetComponent<TweenPosition>().Play();

					Invoke("rotationStarted",1);
					Invoke("rotationCompleted",4.5f);
				}
			}

		}
		else if(other.name == "InGameBakingSoda")
		{
			if(DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_BAKING_SODA)
			{
				if(!DryIngredientSceneScript.isBakingSodaDone)
				{
					DryIngredientSceneScript.isBakingSodaDone=true;
					Debug.Log("collision with : "+other.name);
					
					inGameIngredients[3].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[3].GetComponent<ToolController>().enabled=false;
					
					inGameIngredients[3].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[3].transform.localPosition.x,inGameIngredients[3].transform.localPosition.y,inGameIngredients[3].transform.localPosition.z);
					
					inGameIngredients[3].GetComponent<TweenPosition>().Play();
					
					Invoke("rotationStarted",1);
					Invoke("rotationCompleted",4.5f);
				}
			}
			
		}

		// The pan's own AudioSource plays the stirring sound whenever the spoon enters, in any
		// mode; OnTriggerExit stops it.
		if (other.name == "Spoon") {
			transform.audio.Play();
		}
		
	}
	/// <summary>
	/// Called on every physics step while the spoon overlaps the pan. Each call adds 0.005 to the
	/// bar and to the mixture alpha, so 200 held steps add a full 1.0.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.name == "Spoon") {
			if (DryIngredientSceneScript.currentMode == DryIngredientSceneScript.MODE_SPOON)
			{
				if(!isSpoonReleased)
				{
					Debug.Log("collision in progress bar : "+other.name);
					progressBar.GetComponent<UIProgressBar>().value+=0.005f;
					inPanIngredients[4].GetComponent<UITexture>().alpha+=0.005f;

					// Completion is judged by the mixture's opacity, not the bar: the sound stops,
					// currentMode becomes -1, the bar slides back out, the spoon is faded and
					// locked, and isSceneDone is set.
					if(inPanIngredients[4].GetComponent<UITexture>().alpha >= 1)
					{
						Debug.Log("complete : "+other.name);
						transform.audio.Stop();
						// complete DryIngredients
						DryIngredientSceneScript.currentMode=-1;
						progressBar.GetComponentInChildren<TweenPosition>().PlayReverse();
						spoon.GetComponent<UIDragObject>().enabled=false;
						spoon.GetComponent<TweenAlpha>().PlayReverse();
						DryIngredientSceneScript.isSceneDone=true;

					}
				}
			}
		}
	}
	/// <summary>
	/// Sets the flag checked by OnTriggerStay; spoonReleased clears it again.
	/// </summary>
	public void spoonHolded()
	{
		isSpoonReleased=false;
	}
	public void spoonReleased()
	{
		isSpoonReleased=true;
	}

	/// <summary>
	/// Only the sound stops; bar and alpha keep their values, so stirring resumes where it left
	/// off.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.name == "Spoon") {
			transform.audio.Stop();

		}
	}
}
