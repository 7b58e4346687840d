using UnityEngine;

public class scaleHandleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playScaleTween()
	{
		// Enabled before playing so a tween stopped through stopScaleTween can start again.
		transform.gameObject.GetComponent<TweenScale>().enabled = true;
		transform.gameObject.GetComponent<TweenScale>().PlayForward();
	}
	
	public void stopScaleTween()
	{
		transform.gameObject.GetComponent<TweenScale>().enabled = false;
	}
}
