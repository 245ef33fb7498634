/*
 * Forces landscape-left, then rescales this object's x scale and x local position once at start by
 * (480/800)·(W/H), the same aspect correction as MultiResGameObject. A static helper applies only
 * the position part to any object.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {

	public float x,y;

	void Start () {

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		float xscale = transform.localScale.x;
		float newWidth = ((xscale*480)/800)*screenWidth / screenHeight;
		
		// Only x is rescaled, so y scale stays as set.
		transform.localScale = new Vector3( newWidth, transform.localScale.y, transform.localScale.z);
		
		float newpos = transform.localPosition.x * 480 / 800 * screenWidth / screenHeight;
		transform.localPosition = new Vector3(newpos, transform.localPosition.y , transform.localPosition.z );
	}
	
	public static void MultiScaleX(GameObject obj)
	{
		// Each call multiplies the current x again, so two calls with a 1.2 factor move it 1.44
		// times.
		float newpos = obj.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
		obj.transform.localPosition = new Vector3(newpos, obj.transform.localPosition.y , obj.transform.localPosition.z );
		
	}
	
}
