/*
 * Runs the flavour scene's stirring: while the spoon is held inside the pan in
 * FlavourSceneScript's spoon mode, each physics step spins three pan layers, advances the progress
 * bar, and cross-fades layer 0 out and layer 2 in. When the bar reaches 1, the spinning and sound
 * stop, layer 1 is hidden, the bar and spoon are hidden, and the scene is flagged done.
 */
using UnityEngine;

public class PanCollider_FlavourScript : MonoBehaviour {

	public GameObject progressBar;
	public GameObject spoon;
	public GameObject[] inPanIngredients;

	/// <summary>
	/// Stirring counts only while this is false, between spoonHolded and spoonReleased.
	/// </summary>
	private bool isSpoonReleased=true;

	// Use this for initialization
	void Start () {
		isSpoonReleased=true;
	}
	
	// Update is called once per frame
	void Update () {
	}


	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Spoon") {
			if (FlavourSceneScript.currentMode == FlavourSceneScript.MODE_SPOON)
			{
				transform.audio.Play();
			}
		}

	}

	public void spoonHolded()
	{
		isSpoonReleased=false;
	}
	/// <summary>
	/// Releasing also stops the spin, so the layers freeze while the spoon is idle.
	/// </summary>
	public void spoonReleased()
	{
		isSpoonReleased=true;
		inPanIngredients [0].GetComponent<TweenRotation> ().enabled = false;
		inPanIngredients [1].GetComponent<TweenRotation> ().enabled = false;
		inPanIngredients [2].GetComponent<TweenRotation> ().enabled = false;

	}
	void OnTriggerStay(Collider other)
	{
		if (other.name == "Spoon") {
			if (FlavourSceneScript.currentMode == FlavourSceneScript.MODE_SPOON)
			{
				if(!isSpoonReleased)
				{
					Debug.Log("collision in progress bar : "+other.name);
					inPanIngredients[0].GetComponent<TweenRotation>().enabled=true;
					inPanIngredients[1].GetComponent<TweenRotation>().enabled=true;
					inPanIngredients[2].GetComponent<TweenRotation>().enabled=true;
					// Each call adds 0.005, so 200 held steps fill 1.0; layer 0 loses and layer 2
					// gains the same amount each step.
					progressBar.GetComponent<UIProgressBar>().value+=0.005f;
					inPanIngredients[0].GetComponent<UITexture>().alpha-=0.005f;
					inPanIngredients[2].GetComponent<UITexture>().alpha+=0.005f;

					
					if(progressBar.GetComponent<UIProgressBar>().value >= 1)
					{
						inPanIngredients [0].GetComponent<TweenRotation> ().enabled = false;
						inPanIngredients [1].GetComponent<TweenRotation> ().enabled = false;
						inPanIngredients [2].GetComponent<TweenRotation> ().enabled = false;
						transform.audio.Stop();
						inPanIngredients[1].GetComponent<UITexture>().alpha=0;
						// complete flavour mixing
						FlavourSceneScript.currentMode=-1;
						progressBar.GetComponentInChildren<TweenPosition>().PlayReverse();
						spoon.GetComponent<UIDragObject>().enabled=false;
						spoon.GetComponent<TweenAlpha>().PlayReverse();
						FlavourSceneScript.isSceneDone=true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on any collider's exit; the spin stops and the sound pauses, while the bar and alpha
	/// values are kept for resuming.
	/// </summary>
	void OnTriggerExit(Collider other)
	{

		inPanIngredients [0].GetComponent<TweenRotation> ().enabled = false;
		inPanIngredients [1].GetComponent<TweenRotation> ().enabled = false;
		inPanIngredients [2].GetComponent<TweenRotation> ().enabled = false;
		transform.audio.Pause();


	}
}
