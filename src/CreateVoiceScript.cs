/*
 * Plays voice lines once on one AudioSource made in Awake; a new line stops the one playing, and a
 * missing file leaves the source silent, so VoicePlayNow is then false.
 */
using UnityEngine;

/// <summary>
/// Voices: plays GameMaterial/voice/NAME.ogg once.
/// </summary>
public class CreateVoiceScript : MonoBehaviour {

	public static CreateVoiceScript instanse;

	private AudioSource source;

	void Awake(){
		instanse = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	public void LoadSound(string name){
		CreateSoundScript.Play(source, "voice", name, false);
	}

	public void StopVoice(){
		source.Stop();
	}

	public bool VoicePlayNow(){
		return source.isPlaying;
	}

	public void ChackVoiceVol(float v){
		source.volume = v;
	}
}
