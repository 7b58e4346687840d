/*
 * Runs the egg, butter and vanilla steps in the pan, using the static
 * EggsButterSceneScript.currentMode to step from egg to butter to vanilla to spoon. The egg is
 * handled at once by eggBreakAnimation, which swaps in a broken-egg texture, plays sounds and
 * particles and schedules rotationCompleted. Butter and vanilla use a move tween, then
 * rotationStarted after 1 second and rotationCompleted after 3.5 seconds. rotationCompleted
 * schedules the next mode setter, which enables the next ingredient's dragging and collider. In
 * spoon mode, holding the spoon in the pan runs a mixing sprite animation and fills the progress
 * bar until the scene is flagged done.
 */
using UnityEngine;

public class PanCollider_EggsButterScript : MonoBehaviour {
	
	public GameObject progressBar;
	public GameObject spoon;
	/// <summary>
	/// Indexed by the collider names checked in OnTriggerEnter: 0 butter, 1 egg, 2 vanilla.
	/// </summary>
	public GameObject[] inGameIngredients;
	/// <summary>
	/// 0 to 2 are the matching pan layers; 3 is activated when stirring begins; 4 fades out as the
	/// bar fills.
	/// </summary>
	public GameObject[] inPanIngredients;
	/// <summary>
	/// 0 is the egg drip, moved to the egg's position before use; 1 is the vanilla pour.
	/// </summary>
	public GameObject[] particles;
	public GameObject mixtureAnimation;
	public GameObject[] ingredientsButtons;
	public GameObject handIndicator;
	
	private TweenRotation rot;
	/// <summary>
	/// OnTriggerStay counts stirring only while this is false; spoonHolded clears it, and
	/// spoonReleased and OnTriggerExit set it.
	/// </summary>
	private bool isSpoonReleased=true;
	public AudioClip eggBreak;
	public AudioClip eggPour;
	public AudioClip butterPour;
	public AudioClip vanillaPour;

	
	// Use this for initialization
	void Start () {
		TweenRotation rot = inGameIngredients[0].GetComponent<TweenRotation> ();
		UISpriteAnimation mixtureAnimation = this.mixtureAnimation.GetComponent<UISpriteAnimation> ();


		particles[0].GetComponent<ParticleEmitter>().emit=false;
	
		isSpoonReleased=true;
		

		
	}
	
	// Update is called once per frame
	void Update () {
	}
	

	
	/// <summary>
	/// Egg case: runs 2 seconds after the egg breaks, removes its collider and schedules butter
	/// mode 1 second later. Butter case: runs 3.5 seconds after butter enters and schedules vanilla
	/// mode 2 seconds later.
	/// </summary>
	public void rotationCompleted()
	{
		if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_EGG) {

			inGameIngredients[1].GetComponent<BoxCollider> ().enabled=false;

			Invoke("setButterMode",1);
			EggsButterSceneScript.isEggDone=true;

		} else if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_BUTTER) {
			// set mode to vanilla
			inGameIngredients[0].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[0].GetComponent<ToolController> ().enabled=true;
			
			Invoke("setVanillaMode",2);
			
			
		} else if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_VANILLA) {
			// set mode to spoon
			inGameIngredients[2].GetComponent<BoxCollider> ().enabled=false;
			inGameIngredients[2].GetComponent<ToolController> ().enabled=true;
			inPanIngredients[2].GetComponent<TweenAlpha>().Play();
			spoon.GetComponent<TweenAlpha>().PlayForward();
			Invoke("setSpoonMode",2);
			
			progressBar.SetActive (true);
			progressBar.GetComponent<UIProgressBar>().enabled=true;
			progressBar.GetComponentInChildren<TweenPosition>().Play();
			// The mixing animation is reset to its first frame and left disabled; spoonHolded and
			// OnTriggerStay enable it while stirring.
			mixtureAnimation.GetComponent<UISpriteAnimation>().Reset();
			mixtureAnimation.GetComponent<UISpriteAnimation>().enabled=false;
			inPanIngredients[3].SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Turns both emitters off; each start is followed by this call 1 second later.
	/// </summary>
	void stopParticles()
	{
		particles[0].GetComponent<ParticleEmitter>().emit=false;
		particles[1].GetComponent<ParticleEmitter>().emit=false;

		
	}
	
	/// <summary>
	/// PlayOneShot on this object's AudioSource, so the clip can overlap other clips on the same
	/// source.
	/// </summary>
	void playButterPourSound()
	{
		audio.PlayOneShot(butterPour);
	}
	
	void playVanillaPourSound()
	{
		audio.PlayOneShot(vanillaPour);
		particles[1].GetComponent<ParticleEmitter>().emit=true;
		Invoke ("stopParticles", 1);
	}
	

	
	/// <summary>
	/// Runs 1 second after butter or vanilla enters. The egg has no case here because it goes
	/// through eggBreakAnimation. The ingredient tilts, its pan layer is activated and faded in,
	/// and the pour sound follows 0.3 seconds later.
	/// </summary>
	public void rotationStarted()
	{
		
		if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_BUTTER) {
			
			inGameIngredients[0].GetComponent<TweenRotation>().Play ();
			inPanIngredients[0].SetActive(true);
			inPanIngredients[0].GetComponent<TweenAlpha>().Play();
			Invoke ("playButterPourSound", 0.3f);
			
		} else if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_VANILLA) {
			inGameIngredients[2].GetComponent<TweenRotation> ().Play ();
			inGameIngredients[2].GetComponent<UIDragObject>().enabled=false;
			inGameIngredients[2].GetComponent<ToolController>().enabled=false;
			inPanIngredients[2].SetActive(true);
			inPanIngredients[2].GetComponent<TweenAlpha>().Play();
			Invoke ("playVanillaPourSound", 0.3f);
			
		}
		
	}
	
	/// <summary>
	/// Makes butter draggable and collidable, and turns the egg's ToolController back on.
	/// </summary>
	void setButterMode()
	{
		EggsButterSceneScript.currentMode = EggsButterSceneScript.MODE_BUTTER;
		inGameIngredients [0].GetComponent<TweenScale> ().enabled=true;

		inGameIngredients [0].GetComponent<ToolController> ().enabled=true;
		inGameIngredients [0].GetComponent<UIDragObject>().enabled=true;
		inGameIngredients [0].GetComponent<BoxCollider> ().enabled = true;
		inGameIngredients [1].GetComponent<ToolController> ().enabled=true;

	}
	
	/// <summary>
	/// Moves dragging and collision from butter to vanilla, so only vanilla can trigger the next
	/// step.
	/// </summary>
	void setVanillaMode()
	{
		EggsButterSceneScript.currentMode = EggsButterSceneScript.MODE_VANILLA;
		inGameIngredients [2].GetComponent<TweenScale> ().enabled=true;
		inGameIngredients [0].GetComponent<ToolController> ().enabled=false;
		inGameIngredients [2].GetComponent<ToolController> ().enabled=true;
		inGameIngredients [0].GetComponent<UIDragObject>().enabled=false;
		inGameIngredients [2].GetComponent<UIDragObject>().enabled=true;
		inGameIngredients [2].GetComponent<BoxCollider> ().enabled = true;
		inGameIngredients [0].GetComponent<BoxCollider> ().enabled = false;

	}
	
	/// <summary>
	/// Runs 2 seconds after vanilla completes; turns vanilla off and switches to spoon mode so
	/// stirring can count.
	/// </summary>
	void setSpoonMode()
	{		
		inGameIngredients [2].GetComponent<BoxCollider> ().enabled = false;
		inGameIngredients [2].GetComponent<TweenScale> ().enabled = false;
		inGameIngredients [2].GetComponent<ToolController> ().enabled=false;
		
		EggsButterSceneScript.currentMode = EggsButterSceneScript.MODE_SPOON;
		
		
	}
	
	/// <summary>
	/// Egg path, called straight from OnTriggerEnter with no move or tilt tween: it hides the hand
	/// indicator, swaps in the broken-egg texture at its pixel size, plays both egg clips together,
	/// starts the drip and schedules rotationCompleted 2 seconds later.
	/// </summary>
	public void eggBreakAnimation()
	{
		Debug.Log ("Texture changed");
		handIndicator.SetActive (false);
		inGameIngredients [1].GetComponent<UITexture> ().mainTexture = Resources.Load("2_EggsButterScene/breakEgg") as Texture;
		inGameIngredients [1].GetComponent<UITexture> ().MakePixelPerfect ();
		audio.PlayOneShot(eggBreak);
		inPanIngredients [1].SetActive (true);
		inPanIngredients [1].GetComponent<TweenAlpha> ().Play ();
		
		
		audio.PlayOneShot (eggPour);
		Invoke ("rotationCompleted", 2);
		EggsButterSceneScript.isEggDone = true;
		// The emitter takes the egg's x and y but keeps its own z, so only its on-screen position
		// changes.
		particles [0].transform.position = new Vector3 (inGameIngredients [1].transform.position.x, inGameIngredients [1].transform.position.y, particles [0].transform.position.z);
		particles[0].GetComponent<ParticleEmitter>().emit=true;
		Invoke ("stopParticles", 1);
		 
		inGameIngredients [1].GetComponent<UIDragObject> ().enabled = false;
		inGameIngredients [1].GetComponent<ToolController> ().enabled = false;
		inGameIngredients [1].GetComponent<BoxCollider> ().enabled = false;
		inGameIngredients [1].GetComponent<TweenScale> ().enabled = false;
	}
	
	/// <summary>
	/// Each ingredient counts once, in its own mode; its isXDone flag is set before its animations
	/// start.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "InGameEggs")
		{
			if(EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_EGG)
			{
				if(!EggsButterSceneScript.isEggDone)
				{
					Debug.Log("collision with : "+other.name);
					
					inGameIngredients[1].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[1].GetComponent<ToolController>().enabled=false;
					inGameIngredients[1].GetComponent<TweenScale>().enabled=false;
					EggsButterSceneScript.isEggDone=true;
					
					eggBreakAnimation ();
				}
			}
		}
		
		else if(other.name == "InGameButter")
		{
			if(EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_BUTTER)
			{
				
				if(!EggsButterSceneScript.isButterDone)
				{
					
					Debug.Log("collision with : "+other.name);
					
					EggsButterSceneScript.isButterDone = true;
					inGameIngredients[0].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[0].transform.localPosition.x,inGameIngredients[0].transform.localPosition.y,inGameIngredients[0].transform.localPosition.z);
					inGameIngredients[0].GetComponent<TweenPosition>().PlayForward();
					inGameIngredients[0].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[0].GetComponent<ToolController>().enabled=false;
					
					inGameIngredients[0].GetComponent<TweenScale>().enabled=false;
					
					
					Invoke("rotationStarted",1);
					Invoke("rotationCompleted",3.5f);

				}
			}
		}
		
		else if(other.name == "InGameVanilla")
		{
			if(EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_VANILLA)
			{
				if(!EggsButterSceneScript.isVanillaDone)
				{
					Debug.Log("collision with : "+other.name);
					
					EggsButterSceneScript.isVanillaDone=true;
					inGameIngredients[2].GetComponent<TweenPosition>().from = new Vector3(inGameIngredients[2].transform.localPosition.x,inGameIngredients[2].transform.localPosition.y,inGameIngredients[2].transform.localPosition.z);
					inGameIngredients[2].GetComponent<TweenPosition>().PlayForward();
					
					inGameIngredients[2].GetComponent<UIDragObject>().enabled=false;
					inGameIngredients[2].GetComponent<TweenScale>().enabled=false;
					inGameIngredients[2].GetComponent<UITexture>().MakePixelPerfect();
					inGameIngredients[2].GetComponent<ToolController>().enabled=false;

					Invoke("rotationStarted",1);
					Invoke("rotationCompleted",3.5f);
				}
			}
		}
		
		// Any spoon entry marks the spoon as held and starts the stirring sound; progress still
		// needs spoon mode in OnTriggerStay.
		if (other.name == "Spoon") {
			spoonHolded();
			transform.audio.Play();
		}
		
	}
	/// <summary>
	/// Each held step in spoon mode adds 0.005 to the bar and takes 0.005 from layer 4's alpha, so
	/// 200 steps add 1.0 to the bar. Here completion is judged by the bar value, and the sound is
	/// paused rather than stopped.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.name == "Spoon") {
			if (EggsButterSceneScript.currentMode == EggsButterSceneScript.MODE_SPOON)
			{
				if(!isSpoonReleased)
				{
					Debug.Log("collision in progress bar : "+other.name);
					progressBar.GetComponent<UIProgressBar>().value+=0.005f;
					inPanIngredients[4].GetComponent<UITexture>().alpha-=0.005f;

					mixtureAnimation.GetComponent<UISpriteAnimation>().enabled=true;
					if(progressBar.GetComponent<UIProgressBar>().value >= 1)
					{
						transform.audio.Pause();
						// complete eggs and butter mixing
						EggsButterSceneScript.currentMode=-1;
						progressBar.GetComponentInChildren<TweenPosition>().PlayReverse();
						spoon.GetComponent<UIDragObject>().enabled=false;
						spoon.GetComponent<TweenAlpha>().PlayReverse();
						EggsButterSceneScript.isSceneDone=true;
						
					}
				}

			}
		}
	}
	/// <summary>
	/// Holding the spoon also starts the mixing animation; spoonReleased stops it.
	/// </summary>
	public void spoonHolded()
	{
		isSpoonReleased=false;
		mixtureAnimation.GetComponent<UISpriteAnimation>().enabled=true;

	}
	public void spoonReleased()
	{
		isSpoonReleased=true;
		mixtureAnimation.GetComponent<UISpriteAnimation>().enabled=false;


	}
	
	/// <summary>
	/// Runs when any collider leaves the pan, not only the spoon: it stops the animation, marks the
	/// spoon released and pauses the sound, leaving the bar's progress as it was.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		mixtureAnimation.GetComponent<UISpriteAnimation>().enabled=false;
		spoonReleased();
		transform.audio.Pause();

	}
}
