using UnityEngine;

public class MusicPlayer {
	private GameObject gb;
	private AudioSource audio;
	
	public MusicPlayer(GameObject gb){
		this.gb=gb;
		audio=gb.AddComponent<AudioSource>();
	}
	
	public void playSE(AudioClip clip){
		audio.PlayOneShot(clip);
	}
	
	/// <summary>
	/// Loops the clip on a source of its own, which the caller stops.
	/// </summary>
	public AudioSource playSEReplay(AudioClip clip){
		AudioSource source=gb.AddComponent<AudioSource>();
		source.clip=clip;
		source.loop=true;
		source.Play();
		return source;
	}
}
