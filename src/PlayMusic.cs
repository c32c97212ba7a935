/*
 * Switches the background music: ActivateMusic stops the current AudioSource, then starts the one
 * on the GameObject chosen by level, from 1 to 5.
 */
using UnityEngine;

[System.Serializable]
public class PlayMusic : MonoBehaviour
{
	
	public GameObject GB;
	public GameObject Intro;
	public GameObject Gameplay;
	public GameObject Death;
	public GameObject Achievement;
	public GameObject Success;
	
	public AudioSource currentAudioPiece;
	
	/// <summary>
	/// A level outside 1 to 5 only stops the music, and currentAudioPiece keeps pointing at the
	/// stopped source.
	/// </summary>
	public void ActivateMusic(int level) {
		if (currentAudioPiece) currentAudioPiece.Stop();
		if (level == 1) {
			if (Intro) {		
				currentAudioPiece = Intro.GetComponent(typeof(AudioSource)) as AudioSource;
				currentAudioPiece.Play();
			} else print ("no Gameplay audio piece found");
		} 
		// Level 1 is handled above, so none of the branches in this chain match it.
		if (level == 2) {
			if (Gameplay) {		
				currentAudioPiece = Gameplay.GetComponent(typeof(AudioSource)) as AudioSource;
				currentAudioPiece.Play();
			} else print ("no Gameplay audio piece found");
		} else if (level == 3) {
			if (Death) {
				currentAudioPiece = Death.GetComponent(typeof(AudioSource)) as AudioSource;
				currentAudioPiece.Play();
			} else print("no Death audio piece found");
		} else if (level == 4) {
			if (Achievement) { 
				currentAudioPiece = Achievement.GetComponent(typeof(AudioSource)) as AudioSource;
				currentAudioPiece.Play();
			} else print("no Achievement audio piece found");
		} else if (level == 5)  {
			if (Success) {
				currentAudioPiece = Success.GetComponent(typeof(AudioSource)) as AudioSource;
				currentAudioPiece.Play();
			} else print("no Success audio piece found");
		}
		
	}
}	
