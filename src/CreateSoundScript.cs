using UnityEngine;
using System.IO;

/// <summary>
/// BGM: plays GameMaterial/bgm/NAME.ogg looped on this object's AudioSource.
/// </summary>
public class CreateSoundScript : MonoBehaviour {

	public static CreateSoundScript instanse;

	//ボイス再生中はBGMを下げる
	public bool low_switch = false;

	private AudioSource source;
	private float vol = 1f;

	void Awake(){
		instanse = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	void Update(){
		source.volume = low_switch ? vol / 2 : vol;
	}

	public void LoadSoundIn(string name){
		Play(source, "bgm", name, true);
	}

	public void StopSound(){
		source.Stop();
	}

	public void ChackBGMVol(float v){
		vol = v;
	}

	/// <summary>
	/// Plays GameMaterial/folder/name.ogg on source; a missing file is logged and nothing plays.
	/// </summary>
	public static void Play(AudioSource source, string folder, string name, bool loop){
		source.Stop();
		string path = Application.dataPath + "/../../GameMaterial/" + folder + "/" + name + ".ogg";
		if (!File.Exists(path)){
			Debug.Log("サウンドファイルが見つかりません。" + path);
			return;
		}
		source.clip = new WWW("file://" + path).GetAudioClip(false);
		source.loop = loop;
		source.Play();
	}
}
