using UnityEngine;

public class waypoints : MonoBehaviour {
	
	public int waypoint;
	public float speed = 2;
	public Transform[] target;
	public bool smooth = true;
	public Quaternion rotation;

	public Transform temp;
	RaycastHit hit;
	public Vector3 fwd;

	// Use this for initialization
	void Start () {
	}

	public void setsmooth ()
	{
		// Called by Update once the car reaches its target; wraps to 0 at 4, so target needs at
		// least four entries.
		waypoint++;
	}
	
	// Update is called once per frame
	void Update () {

		// Reset each frame; any blocking hit this frame stops movement just for this frame.
		if (smooth == false) {
			smooth = true;
				}

		// Within a unit of its target, the car goes on to the next one.
		if(Vector3.Distance(transform.position, target[waypoint].position) < 1){
			setsmooth();
		}

		if(waypoint == 4){
			waypoint = 0;
		}

		// Tagged so other cars' rays treat this car as an obstacle.
		transform.tag = "traffic";

		fwd = transform.TransformDirection(Vector3.forward);
		temp = target[waypoint];

		// Three parallel 3-unit rays at the car's right offsets 0.3, 0, -0.3; each one is cast.
		if(Physics.Raycast(transform.position + transform.right * 0.3f,fwd,out hit,3)){
			if(hit.collider.tag == "Collider" || hit.collider.tag == "traffic"){
				Debug.DrawLine(transform.position + transform.right * 0.3f,hit.point,Color.red);
				smooth = false;
			}
		}
		if(Physics.Raycast(transform.position + new Vector3(0,0,0),fwd,out hit,3)){
			if(hit.collider.tag == "Collider" || hit.collider.tag == "traffic"){
				Debug.DrawLine(transform.position + new Vector3(0,0,0),hit.point,Color.red);
				smooth = false;
			}
		}
		if(Physics.Raycast(transform.position + transform.right * -0.3f,fwd,out hit,3)){
			if(hit.collider.tag == "Collider" || hit.collider.tag == "traffic"){
				Debug.DrawLine(transform.position + transform.right * -0.3f,hit.point,Color.red);
				smooth = false;
			}
		}

		if (smooth) {
			rotation = Quaternion.LookRotation(temp.position - transform.position);
			// Turns about twice the frame time fraction toward the waypoint, so steering eases
			// rather than snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime * 2);
			transform.Translate(0, 0,speed  * Time.deltaTime); 
				}

		}
}
