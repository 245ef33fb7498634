/*
 * Once at start, rescales this object's x scale and x local position by the screen aspect relative
 * to an 800x480 layout, so horizontal placement tracks wider or narrower screens. Each flag
 * switches off one part.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour {

	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	// Use this for initialization
	void Start () 
	{
		  float screenWidth = Screen.width;
		  float screenHeight = Screen.height;
		
		  float xscale = transform.localScale.x;
		  // Factor is (480/800)·(W/H); on 1280x720 that is 0.6 × 1.778 ≈ 1.07.
		  float newWidth = ((xscale*480)/800)*screenWidth / screenHeight;
		
		  if(MultiresScale)
		    transform.localScale = new Vector3( newWidth, transform.localScale.y, transform.localScale.z);
		  if(MultiresPosition)
			{
			  // At exactly 800x480 the factor is 1, so nothing moves.
			  float newPos = transform.localPosition.x * 480 / 800 * screenWidth / screenHeight;
			  transform.localPosition = new Vector3(newPos, transform.localPosition.y , transform.localPosition.z );
			}
	}
}
