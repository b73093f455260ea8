using UnityEngine;

public class FadeScript : MonoBehaviour {
	float alpha;
	public Texture blackTexture;

	void Start () {
		// 黒から始めてフェードインする
		alpha = 1;
	}

	void Update () {

	}

	void OnGUI () {
		// フェードが増減する速さを決めます。
		float fadeSpeed = Mathf.Clamp01( Time.deltaTime );

		// OnGUI runs once per GUI event, often several times a frame, so the step is taken on the
		// repaint event alone, and stops at clear.
		if (Event.current.type == EventType.Repaint){
			alpha = Mathf.Clamp01( alpha - fadeSpeed );
		}

		// Alfaの色と値を使って黒画像を描画します。
		GUI.color = new Color( 0.0f, 0.0f, 0.0f, alpha );
		// テクスチャを使用して、画面を描画します。
		GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), blackTexture );
	}

}
