using UnityEngine;


public class spotlight : MonoBehaviour {

	/// <summary>
	/// True while brightening.
	/// </summary>
	public bool check = true;
	// Use this for initialization
	void Start () {

		transform.light.intensity= 0.3f;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(this.transform.light.intensity <2.2&&check)
		
			this.transform.light.intensity+= 0.1f;
		else
		{
			// Once false, dimming continues each frame until intensity drops below 0.1.
			check = false;
			
			transform.light.intensity-=0.1f;
			
			if(transform.light.intensity<0.1f)
				check = true;
		
		
		}
	}
}
