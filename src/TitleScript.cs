using UnityEngine;

/// <summary>
/// The title screen's hooks, called by InformationScript; the screen itself is not in this part.
/// typenum 3 means taking input.
/// </summary>
public class TitleScript : MonoBehaviour {

	public static TitleScript instanse;

	private int typenum;

	void Awake(){
		instanse = this;
	}

	void Start(){
		PlayerPrefs.SetString("from", "GameTitle");
		PlayerPrefs.SetString("base", "GameTitle");
		// A game begun from the title is not a replay.
		PlayerPrefs.SetString("jumptarget", string.Empty);
		FadeInOutScript.StartAlphaFade(Color.black, true, 0.5f, 0.1f);
		typenum = 3;
	}

	public void InfoReset(){
		typenum = 3;
	}
}
