/*
 * Plays each sound effect once through one AudioSource made in Awake; starting an effect stops the
 * last one, and the volume set on the source carries over.
 */
using UnityEngine;

/// <summary>
/// Sound effects: plays GameMaterial/se/NAME.ogg once.
/// </summary>
public class CreateSeScript : MonoBehaviour {

	public static CreateSeScript instanse;

	private AudioSource source;

	void Awake(){
		instanse = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	public void LoadSE(string name){
		CreateSoundScript.Play(source, "se", name, false);
	}

	public void StopSE(){
		source.Stop();
	}

	public void ChackSEVol(float v){
		source.volume = v;
	}
}
