/*
 * Swaps a tool's texture while it is pressed and eases it back when released. OnPress(true) saves
 * the current texture and shows useSprite's. On release, Update moves local x and y 8% of the
 * remaining distance to startPos each frame (x 100 toward 0 becomes 92), resets rotation to
 * initialRotation, and restores the saved texture once. startPos is copied from initialPosition
 * two seconds after Start or SeeToolInitialPosition records it, and stays at zero before then.
 */
using UnityEngine;

public class ToolController : MonoBehaviour {
	public bool isPress = true;
	public UITexture normalSprite;
	public UITexture useSprite;
	public string normalSpritePath;
	
	internal Vector3 initialPosition;
	internal Quaternion initialRotation;
	Vector3 startPos;
	
	public bool initial_pos_flag;
	public bool isCameraMove;
	
	public bool isRotationHave;
	
	bool isTextureChanged = false;
	Texture tex;
	// Use this for initialization
	void Start () {
		if(initial_pos_flag)
		{
			initialPosition = transform.localPosition;
			initialRotation = transform.localRotation;
			Invoke ("SetStartPosition",2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		 
		// When released with a legacy Animation that isn't playing, the tool stays where it is.
		if(!isPress && transform.animation!=null && !transform.animation.isPlaying)
		{
		}else{
		if(!isPress)
		{
			transform.localPosition = new Vector3(
		Mathf.Lerp (transform.localPosition.x,startPos.x,0.08f),
		Mathf.Lerp (transform.localPosition.y,startPos.y,0.08f),
		transform.localPosition.z
		
		);
		transform.localRotation = initialRotation;
		
		}
		
		if(!isPress && !isTextureChanged)
		{
			this.gameObject.GetComponent<UITexture>().mainTexture = tex;
			this.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			isTextureChanged = true;
		}
		}
		
		 
	}
	
	public void OnPress(bool isPressed)
	{
		isPress = isPressed;
		if(isPressed)
		{
			tex =  this.gameObject.GetComponent<UITexture>().mainTexture;
			this.gameObject.GetComponent<UITexture>().mainTexture = useSprite.mainTexture;
			this.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			isTextureChanged = false;
		}else{
	 
		}
	}
	
	public void SeeToolInitialPosition()
	{
		initialPosition = transform.localPosition;
		initialRotation = transform.localRotation;
		Invoke ("SetStartPosition",2f);
	}
	
	void SetStartPosition()
	{
		startPos = initialPosition;
	}
}
