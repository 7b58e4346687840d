/*
 * Toggles all game audio on click: a listener volume of exactly zero goes back to full, and any
 * other volume mutes.
 */
using UnityEngine;

public class BtnMusic : MonoBehaviour {

	public GameObject music;


    // Use this for initialization
    public void Start () {

	}

    void OnClick()
    {
        if (AudioListener.volume == 0)
        {
            Debug.Log("muteoff");
            AudioListener.volume = 1.0f;
        }
        else
        {
            Debug.Log("muteon");
            AudioListener.volume = 0.0f;
        }
    }
}
