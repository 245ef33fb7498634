using UnityEngine;

/// <summary>
/// Turns the car by the Horizontal axis at the chosen car's saved steer value, in degrees a
/// second.
/// </summary>
public class Rotation : CarPart {

	void Update(){
		if (isDriven()){
			transform.Rotate(0, Input.GetAxis("Horizontal") * PlayerPrefs.GetInt("steer") * Time.deltaTime, 0);
		}
	}
}
