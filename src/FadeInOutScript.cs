using UnityEngine;

/// <summary>
/// Full-screen colour fade drawn over everything. The first call makes the object, which is kept
/// across scene loads; a new call replaces the running fade.
/// </summary>
public class FadeInOutScript : MonoBehaviour {

	static FadeInOutScript instanse;

	private Texture2D tex;
	private Color color;
	private bool isFadeIn;
	private float time;
	private float delay;
	private float timer;
	private bool running;
	private System.Action action;

	void Awake(){
		instanse = this;
		tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, Color.white);
		tex.Apply();
	}

	/// <summary>
	/// After delay seconds the overlay goes from opaque to clear (isFadeIn) or from clear to opaque
	/// over time seconds; then action runs once.
	/// </summary>
	public static void StartAlphaFade(Color color, bool isFadeIn, float time, float delay, System.Action action = null){
		if (instanse == null){
			GameObject go = new GameObject("FadeInOut");
			go.AddComponent<FadeInOutScript>();
			DontDestroyOnLoad(go);
		}
		instanse.color = color;
		instanse.isFadeIn = isFadeIn;
		instanse.time = time;
		instanse.delay = delay;
		instanse.action = action;
		instanse.timer = 0;
		instanse.running = true;
	}

	void Update(){
		if (running){
			timer += Time.deltaTime;
			if (timer >= delay + time){
				running = false;
				System.Action done = action;
				action = null;
				if (done != null){
					done();
				}
			}
		}
	}

	void OnGUI(){
		// A lower depth draws in front.
		GUI.depth = -10;
		// Once the fade has run, the overlay is gone.
		float t = Mathf.Clamp01((timer - delay) / time);
		float alpha = isFadeIn ? 1 - t : t;
		if (running && alpha > 0){
			GUI.color = new Color(color.r, color.g, color.b, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex);
		}
	}
}
