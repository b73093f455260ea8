using UnityEngine;
using System.IO;

/// <summary>
/// The save screen's hooks, called by InformationScript, and the four slot boxes of the page kept
/// in SLPageN; the rest of the screen is not in this part. typenum 3 means taking input.
/// </summary>
public class SaveScript : MonoBehaviour {

	public static SaveScript instanse;

	private int typenum;
	private int pagenum;
	//選択したスロット
	private int slot;
	private Texture2D box;
	private GUIStyle gstyle = new GUIStyle();

	void Awake(){
		instanse = this;
	}

	void Start(){
		PlayerPrefs.SetString("from", "SaveScene");
		FadeInOutScript.StartAlphaFade(Color.black, true, 0.5f, 0.1f);
		typenum = 3;
		pagenum = PlayerPrefs.GetInt("SLPageN");
		if (pagenum == 0){
			pagenum = 1;
		}
		// The box picture is the sam_bg entry of system/saveload, as on the load screen.
		foreach (string line in File.ReadAllLines(Application.dataPath + "/../../GameMaterial/system/saveload")){
			string[] sys_string = line.Split(new char[] {' ', '='}, System.StringSplitOptions.RemoveEmptyEntries);
			if (sys_string.Length > 1 && sys_string[0] == "sam_bg"){
				box = FileLoad.LoadTexture2D("saveloadimage", sys_string[1]);
			}
		}
	}

	void OnGUI(){
		// The boxes sit where the load screen draws its own: x 284, y 123, 243, 363, 483.
		for (int i = 1; i < 5; i++){
			if (GUI.Button(new Rect(284, 3 + 120 * i, box.width, box.height), new GUIContent(box, string.Empty + i), gstyle) && typenum == 3){
				typenum = 4;
				slot = pagenum * 4 + i - 4;
				InformationScript.instanse.LogDoSave();
			}
		}
	}

	public void InfoDoSave(){
		QSaveQLoadScript.instanse.SaveGameData(slot);
		typenum = 3;
	}

	public void InfoReset(){
		typenum = 3;
	}

	public void PushEsc(){
		//入力受付中のみ
		if (typenum == 3){
			typenum = 4;
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.5f, 0, () => Application.LoadLevel("GameMain"));
		}
	}
}
