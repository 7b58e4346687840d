/*
 * Spins the daily bonus wheel: runWheel puts the unlock message into the label, hides the blocking
 * background and tweens the wheel, while disabling the object hides the text and restores the
 * background.
 */
using UnityEngine;

public class DailyBonusWheel : MonoBehaviour {

	public	bool isUnlockState;
	public	string unlockMessage=string.Empty;
	float	angleToRotate;

	public TweenRotation tweenRotate;

	public GameObject congratulationText;
	public GameObject disableBg;
	// Use this for initialization
	void Start () {
		isUnlockState=false;
		unlockMessage=string.Empty;
		angleToRotate =60.0f;
	}

	public void runWheel()
	{
		disableBg.SetActive(false);
		congratulationText.GetComponent<UILabel>().text=unlockMessage;
		angleToRotate =60.0f;
		angleToRotate*=GameManager.Instance.dailyBonusIndex;

		Debug.Log("GM INDEX: "+GameManager.Instance.dailyBonusIndex);
		Debug.Log("GM ANGLE TO ROTATE : "+ angleToRotate);
		// The added angle is 60 degrees per daily index, so index 3 adds 180; it is added to the
		// tween's existing target z rather than replacing it.
		tweenRotate.to.z +=angleToRotate;
		tweenRotate.enabled=true;
		tweenRotate.PlayForward();
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void ShowCongratualtionsText()
	{
		congratulationText.SetActive(true);
	}

	void OnDisable()
	{
		Debug.Log("ON DISABLEEE CALLED");
		congratulationText.SetActive(false);
		disableBg.SetActive(true);
	}
}
