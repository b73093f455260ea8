using UnityEngine;

/// <summary>
/// The rule (mask) transition of a background change. The masked image effect itself is the
/// renderer's; here the texture is drawn with alpha = cutoff.
/// </summary>
public class FadeCamera : MonoBehaviour {

	public static FadeCamera Instance;

	private Texture2D texture;
	private Texture2D mask;
	private float cutoff;
	private bool fadeout;
	private float time;
	private float timer;
	private System.Action action;

	void Awake(){
		Instance = this;
	}

	public void UpdateTexture(Texture2D t){
		texture = t;
	}

	public void UpdateMaskTexture(Texture2D m){
		mask = m;
	}

	/// <summary>cutoff 0 to 1 over time, then action.</summary>
	public void FadeOut(float time, System.Action action){
		Fade(time, action, true);
	}

	/// <summary>cutoff 1 to 0 over time, then action (may be null).</summary>
	public void FadeIn(float time, System.Action action){
		Fade(time, action, false);
	}

	void Fade(float time, System.Action action, bool fadeout){
		this.time = time;
		this.action = action;
		this.fadeout = fadeout;
		timer = time;
	}

	void Update(){
		if (timer > 0){
			timer -= Time.deltaTime;
			cutoff = Mathf.Clamp01(fadeout ? 1 - timer / time : timer / time);
			if (timer <= 0){
				System.Action done = action;
				action = null;
				if (done != null){
					done();
				}
			}
		}
	}

	void OnGUI(){
		if (cutoff > 0 && texture != null){
			GUI.color = new Color(1, 1, 1, cutoff);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
		}
	}
}
