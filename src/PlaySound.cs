/*
 * Cycles through the sound array, playing one clip every timeToPlay seconds and wrapping back to
 * the first clip after the last. A single extra play happens the first time the timer reaches two
 * seconds.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public float timeToPlay = 1f;
	
	public AudioClip[] sound;
	private AudioClip soundToPlay;
	
	private float timer = 0f;
	
	private int soundPlaying;
	
	private bool justOnce = false;
	
	// Use this for initialization
	void Start () {
		soundToPlay = sound[0];
	}
	
	void FixedUpdate () {
		timer += Time.deltaTime;
		
		if(timer >= timeToPlay){
			audio.PlayOneShot(soundToPlay);
			
			timer = 0f;
			// With three clips, the order is 0, 1, 2, 0, 1 and so on.
			if(soundPlaying < sound.Length -1){
				soundPlaying++;
				soundToPlay = sound[soundPlaying];
			}else{
				soundPlaying = 0;
				soundToPlay = sound[soundPlaying];
			}
		}
		// The timer resets whenever it reaches timeToPlay, so with the default of 1 it never gets
		// to 2; this extra play happens only when timeToPlay is above 2.
		if(timer >= 2f && !justOnce){
			audio.PlayOneShot(soundToPlay);
			justOnce = true;
		}
	}
}
