using UnityEngine;

public class TakeScreenshot : MonoBehaviour {
 
 int count=0;
	
 /// <summary>
 /// Click capture reuses the current count, so it overwrites the file from the last key press.
 /// </summary>
 void OnMouseDown() {
  //Path of your choice

  
  Application.CaptureScreenshot("/Users/sampleuser/Desktop/screenshots/Screenshot"+count+".png", 1);
  
  
  print("Screenshot captured");
 }
 
 
 
void Update () {

	// Each S press increments count before saving, giving Screenshot1, Screenshot2 and so on; a
	// supersize factor of 1 keeps the screen's own size.
	if(Input.GetKeyDown(KeyCode.S))
	{
		count++;
		Application.CaptureScreenshot("/Users/sampleuser/Desktop/screenshots/Screenshot"+count+".png", 1);
  		print("Screenshot captured");
	}
	

}
}
