using UnityEngine;

/// <summary>
/// Door state runs one way: open once when the stretcher is within 6 units, then close once after
/// any trigger entry; flags are never reset.
/// </summary>
public class openDoor : MonoBehaviour {
	public Transform stretcher;
	public Transform strecherFull;
	public static Transform patient;		//object of patient
	public Transform destinypatient;
	/// <summary>
	/// Statics let other scripts read the patient, destination and readiness without a reference to
	/// this component.
	/// </summary>
	public static Transform destinypat;
	public static bool patientEntered;
	public static bool ReadyToDrive;

	private float dist;		//patient stretcher distance
	bool open = true;
	bool close = true;

	// Use this for initialization
	void Start () {
		patient = stretcher;
		destinypat = destinypatient;
		patientEntered = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(open){
			opengate ();		//calling function to open door
		}

		if(close == false){
			// Negative speed plays the same clip backwards from its end, so closing reuses the
			// opening animation.
			animation ["Take 001"].time = animation ["Take 001"].length;
			animation ["Take 001"].speed = -5;	//door closing animation
			animation.Play ();
			Debug.Log ("DOOR CLOSED");
			strecherFull.gameObject.SetActive(false);
			patientEntered = true;		//booleans to start coming towards destination when ambulance is going towards hospital
			ReadyToDrive = true;
			// Reset so the closing block runs only once per trigger entry.
			close = true;
		}
	}

	void opengate()		//function to open door when stretcher wit patient comes near
	{
		dist = Vector3.Distance (transform.position,stretcher.position); 	
		if(dist <= 6){
			animation.Play ();		//opening door animation
			open = false;
		}
	}

	/// <summary>
	/// Any collider entering sets this, not only the stretcher.
	/// </summary>
	void OnTriggerEnter()	//function to close door when enters the ambulance
	{
		if(close == true){
			close = false;
		}
	}
}
