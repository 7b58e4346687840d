using UnityEngine;

/// <summary>
/// The buttons that every step scene shares; the next button stays hidden until the step is done.
/// </summary>
public class BaseButtonsMenu : MonoBehaviour
{
	public GameObject nextButton;
	public GameObject MenuButton;
	public GameObject HomeButton;
	public GameObject SoundButton;
	public GameObject ReplayButton;

	public bool isNextButtonVisible;

	public void showNextButton()
	{
		nextButton.SetActive(true);
		isNextButtonVisible = true;
	}
}
