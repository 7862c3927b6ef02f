/*
 * setsong picks song1 or song2 and plays it on this object's AudioSource only if it differs from
 * the current clip, so repeated calls don't restart the track.
 */
using UnityEngine;

public class musicmanager : MonoBehaviour {
	
	
	public AudioClip song1;
	public AudioClip song2;

	private AudioClip queuedSong;



	public virtual void setsong(int songChoice){
		
		// Other values keep the previously queued clip.
		if (songChoice == 1)
			queuedSong = song1;
		if (songChoice == 2)
			queuedSong = song2;
		
		if(queuedSong != GetComponent<AudioSource>().clip){
			GetComponent<AudioSource>().clip = queuedSong;
			GetComponent<AudioSource>().Play();}

	}
	
	public virtual void Main () {
	
	}
}
