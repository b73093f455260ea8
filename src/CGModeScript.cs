using UnityEngine;

/// <summary>
/// The CG mode screen's hooks, called by InformationScript; the screen itself is not in this part.
/// typenum 3 means taking input.
/// </summary>
public class CGModeScript : MonoBehaviour {

	public static CGModeScript instanse;

	private int typenum;

	void Awake(){
		instanse = this;
	}

	void Start(){
		PlayerPrefs.SetString("from", "CGMode");
		FadeInOutScript.StartAlphaFade(Color.black, true, 0.5f, 0.1f);
		typenum = 3;
	}

	public void PushEsc(){
		//入力受付中のみ
		if (typenum == 3){
			typenum = 4;
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.5f, 0, () => Application.LoadLevel("GameTitle"));
		}
	}

	public void PushRigth(){
		PushEsc();
	}
}
