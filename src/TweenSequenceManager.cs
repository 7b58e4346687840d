/*
 * Plays tweensList one after another. Start registers callback on every tween's finish and calls
 * it once to play the first, and each finish then plays the next. After the last tween finishes,
 * it sends callbackName as a message unless that is "null".
 */
using UnityEngine;

public class TweenSequenceManager : MonoBehaviour {

	int currentIndex = 0;
	public delegate void CallbackDelegate();
	public UITweener[] tweensList; 
	public CallbackDelegate callBackDelegate;
	public string callbackName = "null";
	
	// Use this for initialization
	void Start ()
	{
		for(int i=0; i< tweensList.Length; i++)
		{
			UITweener twn = tweensList[i];
			twn.AddOnFinished(new EventDelegate.Callback(callback));
		}
		
		Debug.Log("TOTAL TWEENS: "+tweensList.Length);
		callback();
	}
	
	
	void Update () {
	
	}
	
	public  void callback()
	{
		if(currentIndex < tweensList.Length)
		{
			UITweener twn = tweensList[currentIndex++];
			twn.Play();
			
			Debug.Log ("Play Tween");
		} else {
			if(!callbackName.Equals("null")){
				SendMessage(callbackName);		 
			}
			
			Debug.Log ("Sequence Done");
		}
	}
	
	public  void callbackTest()
	{
		Debug.Log ("Sequence Done Test");
	}
}
