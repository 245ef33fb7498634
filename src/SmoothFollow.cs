using UnityEngine;

/// <summary>
/// Keeps the camera behind its target at distance and height, looking at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public float distance = 10f;
	public float height = 5f;

	private Transform target;

	public void SetTarget(Transform target){
		this.target = target;
	}

	void LateUpdate(){
		if (target == null){
			return;
		}
		transform.position = target.position - target.forward*distance + Vector3.up*height;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
}
