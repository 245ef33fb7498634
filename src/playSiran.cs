using UnityEngine;

public class playSiran : MonoBehaviour {

	public AudioClip sound;
	public AudioSource policesiran_audio;
	public bool IsEnter = true;
	
	void Start () {
		// Returns null if the clip is missing under a Resources folder.
		sound = (AudioClip)Resources.Load("Sounds/policeSiran",typeof(AudioClip));
		policesiran_audio = gameObject.AddComponent<AudioSource>();
		
	}
	
	void Update () {
 
	}

	void OnTriggerEnter(Collider siranColider)	//playing siran sound when camera enters the trigger
	{
		// Only the object named "siranColider" starts the siren, but any exit stops it.
		if(siranColider.gameObject.name == "siranColider"){
			policesiran_audio.clip = sound;
			policesiran_audio.playOnAwake = false;
			policesiran_audio.rolloffMode = AudioRolloffMode.Linear;
			policesiran_audio.volume = 1.0f;
			policesiran_audio.loop = true;
			// Remembered so startSound resumes only while still inside the zone.
			IsEnter = true;
			policesiran_audio.Play ();
		}		
	}

	void OnTriggerExit(Collider siranColider)
	{
		IsEnter = false;
		Debug.Log ("Exit");
		policesiran_audio.Stop ();		//stopping the sound for certain distance
	}

	public void stopSound ()	//if it's parent is deactivated, stopping the sound
	{
		policesiran_audio.Stop ();
	}

	/// <summary>
	/// Pairs with stopSound when the parent is reactivated.
	/// </summary>
	public void startSound()
	{
		if(IsEnter){
			policesiran_audio.Play ();		//playing sound again
		}
	}
}
