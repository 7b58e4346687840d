/*
 * Drives a four-cookie filling step. Start loads the selected flavour's textures into the spoon,
 * pan and tray sprites, and trigger contacts then move mixture from pan to tray. Touching the pan
 * fills the spoon (isSpoonEmpty becomes false) and fades its mixture in. Touching an unfilled
 * cookie slot with a full spoon empties the spoon, fades its mixture out and shows that slot's
 * cookie. Each slot fills once, and the pan must be touched again before every slot; once all four
 * are filled, MixtureSceneScript.isSceneDone is set.
 */
using UnityEngine;

public class PanCollider_MixtureSceeneScript : MonoBehaviour {
	public GameObject progressBar;
	public GameObject spoon; 
	public GameObject inSpoonMixture; 
	public GameObject inPanMixture; 
	public GameObject[] inTrayCookies;
	
	public AudioClip dropCookie;

	/// <summary>
	/// One flag per tray slot, inTrayCookies[0] to [3]; once set, that slot ignores further
	/// contacts.
	/// </summary>
	bool isCookie1Done = false;
	bool isCookie2Done = false;
	bool isCookie3Done = false;
	bool isCookie4Done = false;
	
	/// <summary>
	/// Starts true, so a cookie contact does nothing until the pan has filled the spoon.
	/// </summary>
	bool isSpoonEmpty = true;
	// Use this for initialization
	void Start () {
		setContent();
	}
	
	void setContent()
	{
		// All five textures use one file name, the selected flavour's name, under different
		// folders; the four tray entries mean inTrayCookies must hold at least four items.
		inSpoonMixture.GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inSpoonMixtures/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inSpoonMixture.GetComponent<UITexture>().MakePixelPerfect();
		
		inTrayCookies[0].GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inTrayCookies/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inTrayCookies[0].GetComponent<UITexture>().MakePixelPerfect();
		
		
		inTrayCookies[1].GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inTrayCookies/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inTrayCookies[1].GetComponent<UITexture>().MakePixelPerfect();
		
		
		inTrayCookies[2].GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inTrayCookies/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inTrayCookies[2].GetComponent<UITexture>().MakePixelPerfect();
		
		
		inTrayCookies[3].GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inTrayCookies/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inTrayCookies[3].GetComponent<UITexture>().MakePixelPerfect();

		inPanMixture.GetComponent<UITexture>().mainTexture = Resources.Load ("4_MixtureScene/inPanMixture/"+GameManager.Instance.selectedFlavour.name) as Texture;
		inPanMixture.GetComponent<UITexture>().MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		Debug.Log ("ontriggerenter : "+other.name);
		
		if(isCookie1Done && isCookie2Done && isCookie3Done && isCookie4Done)
		{
			MixtureSceneScript.isSceneDone = true;
		}
		
		if(other.name == "InPanFinalMixture")
		{
			// Filling is allowed only while some slot is still empty; the return keeps this
			// contact from also being tested as a cookie.
			if(isCookie1Done != true || isCookie2Done != true || isCookie3Done != true || isCookie4Done != true)
			{
			Debug.Log("collision with : " +other.name);
			GetComponent<AudioSource>().PlayOneShot(dropCookie);
			inSpoonMixture.GetComponent<TweenAlpha>().PlayForward();
			isSpoonEmpty = false;
			return;
			}
		}
		
			// The else-if chain fills at most one slot per contact, and each branch needs a full
			// spoon, so two slots can't share one spoonful.
			if(other.name=="Cookie1" && isCookie1Done != true && isSpoonEmpty != true)
			{
				Debug.Log("collision with : " +other.name);
				GetComponent<AudioSource>().PlayOneShot(dropCookie);
				isSpoonEmpty =  true; 
				isCookie1Done = true;
				inSpoonMixture.GetComponent<TweenAlpha>().PlayReverse();
				
				inTrayCookies[0].SetActive(true);
				inTrayCookies[0].GetComponent<TweenAlpha>().Play();
			}
			else if(other.name=="Cookie2" && isCookie2Done != true && isSpoonEmpty != true)
			{
				Debug.Log("collision with : " +other.name);
				GetComponent<AudioSource>().PlayOneShot(dropCookie);
				isSpoonEmpty =  true; 
				isCookie2Done = true;
				inSpoonMixture.GetComponent<TweenAlpha>().PlayReverse();
				
				inTrayCookies[1].SetActive(true);
				inTrayCookies[1].GetComponent<TweenAlpha>().Play();
			}
			else if(other.name=="Cookie3" && isCookie3Done != true && isSpoonEmpty != true)
			{
				Debug.Log("collision with : " +other.name);
				GetComponent<AudioSource>().PlayOneShot(dropCookie);
				isSpoonEmpty =  true; 
				isCookie3Done = true;
				inSpoonMixture.GetComponent<TweenAlpha>().PlayReverse();
				
				inTrayCookies[2].SetActive(true);
				inTrayCookies[2].GetComponent<TweenAlpha>().Play();
			}
			else if(other.name=="Cookie4" && isCookie4Done != true && isSpoonEmpty != true) 
			{
				Debug.Log("collision with : " +other.name);
				GetComponent<AudioSource>().PlayOneShot(dropCookie);
				isSpoonEmpty =  true; 
				isCookie4Done = true;
				inSpoonMixture.GetComponent<TweenAlpha>().PlayReverse();
				
				inTrayCookies[3].SetActive(true);
				inTrayCookies[3].GetComponent<TweenAlpha>().Play();
			}
			 
		
		
		// Checked again after the fill so the flag is set on the contact that completes the fourth
		// slot, not on a later one.
		if(isCookie1Done && isCookie2Done && isCookie3Done && isCookie4Done)
		{
			MixtureSceneScript.isSceneDone = true;
		}
	}
	
	
}
