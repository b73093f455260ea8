using UnityEngine;

/// <summary>
/// Draws a picture fading out (or in) over the screen, so the old background crossfades into the
/// new one.
/// </summary>
public class TexFadeScript : MonoBehaviour {

	public static TexFadeScript instanse;

	private Texture2D tex;
	private float x;
	private float y;
	private bool fadeOut;
	private float time;
	private float timer;

	void Awake(){
		instanse = this;
	}

	public void StartAlphaFade(float x, float y, Texture2D tex, bool fadeOut, float time){
		this.x = x;
		this.y = y;
		this.tex = tex;
		this.fadeOut = fadeOut;
		this.time = time;
		timer = time;
	}

	//フェードを即終了
	public void AcsessActive(){
		timer = 0;
	}

	void Update(){
		if (timer > 0){
			timer -= Time.deltaTime;
		}
	}

	void OnGUI(){
		if (timer > 0){
			float left = timer / time;
			GUI.color = new Color(1, 1, 1, fadeOut ? left : 1 - left);
			GUI.DrawTexture(new Rect(x, y, tex.width, tex.height), tex);
		}
	}
}
