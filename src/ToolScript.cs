using UnityEngine;

/// <summary>
/// While pressed over its target, an alpha tool fades items in or out and drives the scene's
/// progress bar; a non-alpha tool only reports reaching the target.
/// </summary>
public class ToolScript : MonoBehaviour {
	
	//this is a reference to current Menu
	//as a scene is also a menu, it also points to the scene
	
	//these items will be faded in when tool is pressed on them
	public GameObject[] FadeInItemsList;
	
	//these items will be faded out when tool is pressed on them
	public GameObject[] FadeOutItemsList;
	
	//the item on this tool will intersect with when pressed
	public GameObject intersectionItem;
	
	public ToolMenu scene;
	public bool isAlphaTool = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 void OnTriggerEnter(Collider collider)
		{
		if(!isAlphaTool)
		{	
			if(scene.CheckToolMode(this) && collider.name==intersectionItem.name)
			{
				scene.ToolHitsDestination();
			}
		}
		}
	
	void OnTriggerStay(Collider collider)
	{
		if(!isAlphaTool)
		{
			return;
		}
		
		if(!scene.isToolPressed)
		{
			return;
		}
		
		Debug.Log("Collision With: "+collider.name);
		if(scene.CheckToolMode(this) && collider.name==intersectionItem.name)
		{
			Debug.Log(""+collider.name);
			 
			bool isFadeIn = true;
			GameObject objSprite = null;
			
			// The first fade-in item sets the progress; fade-out items are checked only when the
			// fade-in list is empty.
			if(FadeInItemsList.Length>0)
			{
				objSprite = FadeInItemsList[0];
			}
			
			if(objSprite==null && FadeOutItemsList.Length>0)
			{
				objSprite = FadeOutItemsList[0];
				isFadeIn = false;
				
			}
						
			if(isFadeIn)
			{
				//showing enough, just get it done
				
				UISprite sprite = objSprite.GetComponent<UISprite>();
					// Once alpha reaches 0.95 every item snaps to its end value and the tool mode
					// is cleared; the != 1 check stops this from repeating after the snap.
					if(sprite.alpha>=0.95f && (sprite.alpha!=1.0f))
				{
					//fade in items
					if(FadeInItemsList!=null)
					for(int i=0; i<FadeInItemsList.Length; i++)
					{
						GameObject obj = FadeInItemsList[i];
						obj.GetComponent<UISprite>().alpha = 1.0f;
					}
					
					if(FadeOutItemsList!=null)
					for(int i=0; i<FadeOutItemsList.Length; i++)
					{
						GameObject obj = FadeOutItemsList[i];
						obj.GetComponent<UISprite>().alpha = 0.0f;
					}
					
					if(scene.prorgressBar!=null)
					scene.prorgressBar.value = sprite.alpha;
					
					scene.unselectMode();
				}
				else if(sprite.alpha<0.95f)
				{
					if(FadeInItemsList!=null)
					for(int i=0; i<FadeInItemsList.Length; i++)
					{
						GameObject obj = FadeInItemsList[i];
						scene.showItem(obj);

					}
					
					if(FadeOutItemsList!=null)
					for(int i=0; i<FadeOutItemsList.Length; i++)
					{
						GameObject obj = FadeOutItemsList[i];
						scene.hideItem(obj);

					}
					if(scene.prorgressBar!=null)
					scene.prorgressBar.value = sprite.alpha;
					
										
				}
				
			}else{
				
				
				//showing enough, just get it done	
				UISprite sprite = objSprite.GetComponent<UISprite>();
				// Mirror of the fade-in case: at 0.05 or lower everything snaps and progress reads
				// 1 - alpha, e.g. alpha 0.3 shows 0.7.
				if(sprite.alpha<=0.05f && sprite.alpha!=0.0f)
				{
					//fade in items
					if(FadeInItemsList!=null)
					for(int i=0; i<FadeInItemsList.Length; i++)
					{
						GameObject obj = FadeInItemsList[i];
						obj.GetComponent<UISprite>().alpha = 1.0f;
					}
					
					if(FadeOutItemsList!=null)
					for(int i=0; i<FadeOutItemsList.Length; i++)
					{
						GameObject obj = FadeOutItemsList[i];
						obj.GetComponent<UISprite>().alpha = 0.0f;
					}
					
					if(scene.prorgressBar!=null)
					scene.prorgressBar.value = 1-sprite.alpha;
					
					scene.unselectMode();
				}else if(sprite.alpha>0.05f){
					
					if(FadeInItemsList!=null)
					for(int i=0; i<FadeInItemsList.Length; i++)
					{
						GameObject obj = FadeInItemsList[i];
						scene.showItem(obj);
					}
					
					if(FadeOutItemsList!=null)
					for(int i=0; i<FadeOutItemsList.Length; i++)
					{
						GameObject obj = FadeOutItemsList[i];
						scene.hideItem(obj);
					}
					
					if(scene.prorgressBar!=null)	
					scene.prorgressBar.value = 1-sprite.alpha;
				}
				
			}
		}
	}
	
	
	void stopSound() {
	   
	}
}
