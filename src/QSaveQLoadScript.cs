using UnityEngine;
using System.IO;
using System.Linq;

/// <summary>
/// Settings, the tracked state of the story and the files in GameMaterial/SaveData. The state
/// (background, the five character slots, BGM and the shown line) is static, so it lives across
/// scenes; the letterbox switch is LoadScenarioScript's. A save file holds one "key value" a line:
/// textnum, bg, fgC, fgLL, fgRR, fgL, fgR, bgm, voice, name, lbox, vnum, nowtext (line 13, which
/// LoadScript reads) and vname.
/// </summary>
public class QSaveQLoadScript : MonoBehaviour {

	public static QSaveQLoadScript instanse;

	//設定
	public int WordSpeed = 2;
	public int AutoSpeed = 2;
	public float BGMvol = 1f;
	public float SEvol = 1f;
	public float CVMvol = 1f;
	public bool MessegeColor = true;
	public bool NonReadSkip = false;
	public bool VoiceOffChangePage = false;
	public bool VoiceBGMDown = false;
	public bool didbgano = false;

	//立ち絵の位置 (fgは "file face" か "empty")
	static readonly string[] slots = {"C", "LL", "RR", "L", "R"};
	static string bg;
	static string[] fg = new string[5];
	static string bgm;
	static string nowtext;
	static string nowname;
	static string nowvoice;
	//次の文章に付く名前とボイス
	static string OnName;
	static string pv;
	//次に読み込むスロット
	static int loadnum = 99;

	//バックログの退避
	static string[] logs;
	static int[] logs_vs;
	static string[] log_voice;
	static int log_num;

	void Awake(){
		instanse = this;
		// Entered from the title or the scene list, the story starts anew.
		string from = PlayerPrefs.GetString("from");
		if (bg == null || from == "GameTitle" || from == "SceneMode"){
			// The story starts on the black background.
			bg = "black";
			bgm = nowtext = nowname = nowvoice = OnName = pv = "empty";
			for (int i = 0; i < 5; i++){
				fg[i] = "empty";
			}
		}
	}

	static string SaveDir {
		get { return Application.dataPath + "/../../GameMaterial/SaveData/"; }
	}

	static string SlotPath(int n){
		return SaveDir + "savedata" + (n < 10 ? "0" : string.Empty) + n;
	}

	/// <summary>
	/// Given the tokens of every scenario command before it runs; keeps what a save needs.
	/// </summary>
	public void AutoSave(string[] temp){
		if ((temp[0] == "BG" || temp[0] == "Event") && temp[2] != "empty"){
			bg = temp[2];
		}else if (temp[0] == "FG"){
			int i = System.Array.FindIndex(slots, s => string.Compare(s, temp[6], true) == 0);
			if (i >= 0){
				fg[i] = temp[2] + " " + temp[4];
			}
		}else if (temp[0] == "FO"){
			// "ALL" clears every slot, "A" only C, L and R.
			for (int i = 0; i < 5; i++){
				if (string.Compare(slots[i], temp[2], true) == 0 || string.Compare("ALL", temp[2], true) == 0
				    || string.Compare("A", temp[2], true) == 0 && (i == 0 || i > 2)){
					fg[i] = "empty";
				}
			}
		}else if (temp[0] == "plbgm"){
			bgm = temp[2];
		}else if (temp[0] == "stbgm"){
			bgm = "empty";
		}else if (temp[0] == "OnName"){
			OnName = temp[2];
		}else if (temp[0] == "pv"){
			pv = temp[2];
		}
	}

	/// <summary>
	/// The shown line, with the name and voice given before it.
	/// </summary>
	public void SendLastText(string text){
		nowtext = text;
		nowname = OnName;
		nowvoice = pv;
		OnName = "empty";
		pv = "empty";
	}

	public string ReturnText(){
		return nowtext;
	}

	public string ReturnName(){
		return nowname;
	}

	public string ReturnVoicename(){
		return nowvoice;
	}

	/// <summary>
	/// Slots other than 99 also get thumbnail99.png as their picture, taken now if there is none.
	/// </summary>
	public void SaveGameData(int n){
		string[] lines = new string[14];
		lines[0] = "textnum " + LoadScenarioScript.ReturnTextNum();
		lines[1] = "bg " + bg;
		for (int i = 0; i < 5; i++){
			lines[i + 2] = "fg" + slots[i] + " " + fg[i];
		}
		lines[7] = "bgm " + bgm;
		lines[8] = "voice " + nowvoice;
		lines[9] = "name " + nowname;
		lines[10] = "lbox " + LoadScenarioScript.Lbox_sw();
		lines[11] = "vnum " + string.Join(" ", LoadScenarioScript.SendVNum());
		lines[12] = "nowtext " + nowtext;
		lines[13] = "vname " + string.Join(" ", LoadScenarioScript.SendVName());
		File.WriteAllLines(SlotPath(n) + "d", lines);

		if (n != 99){
			string shot = SaveDir + "thumbnail99.png";
			if (!File.Exists(shot)){
				Application.CaptureScreenshot(shot);
			}
			File.Copy(shot, SlotPath(n) + "t.png", true);
		}
	}

	/// <summary>
	/// The slot the next restore reads; 99, where the menus save, otherwise.
	/// </summary>
	public void LoadPageLoad(int n){
		loadnum = n;
	}

	/// <summary>
	/// Reads the slot into the tracked state and gives the scenario its position, numbers, names
	/// and letterbox switch.
	/// </summary>
	public void AgainGameData1(){
		string[] v = File.ReadAllLines(SlotPath(loadnum) + "d").Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
		loadnum = 99;
		LoadScenarioScript.SendTextNum(int.Parse(v[0]));
		bg = v[1];
		for (int i = 0; i < 5; i++){
			fg[i] = v[i + 2];
		}
		bgm = v[7];
		nowvoice = v[8];
		nowname = v[9];
		LoadScenarioScript.Lbox_sw(bool.Parse(v[10]));
		LoadScenarioScript.CatchVNum(v[11].Split(' ').Select(int.Parse).ToArray());
		nowtext = v[12];
		LoadScenarioScript.CatchVName(v[13].Split(' '));
	}

	/// <summary>
	/// Puts the tracked state on screen.
	/// </summary>
	public void AgainGameData2(){
		// A background change also takes off the window's black cover.
		Sprite2DBGImageScript.instanse.ChangeBG(bg, false);
		Sprite2DTestScript[] chara = {Sprite2DTestScript.instanseC, Sprite2DTestScript.instanseLL, Sprite2DTestScript.instanseRR,
			Sprite2DTestScript.instanseL, Sprite2DTestScript.instanseR};
		for (int i = 0; i < 5; i++){
			if (fg[i] != "empty"){
				string[] f = fg[i].Split(' ');
				chara[i].ShowFGImage(f[0], f[1]);
			}
		}
		if (bgm != "empty"){
			CreateSoundScript.instanse.LoadSoundIn(bgm);
		}else{
			CreateSoundScript.instanse.StopSound();
		}
		if (LoadScenarioScript.Lbox_sw()){
			Sprite2DBGImageScript.instanse.LetBoxOn();
		}
		CreateMessageWindowGUIScript.instanse.LoadScenario(nowtext);
		if (nowname != "empty"){
			CreateMessageWindowGUIScript.instanse.ShowName(nowname);
		}
	}

	public void SaveBackLog(){
		logs = (string[])LoadScenarioScript.logs.Clone();
		logs_vs = (int[])LoadScenarioScript.logs_vs.Clone();
		log_voice = (string[])LoadScenarioScript.log_voice.Clone();
		log_num = LoadScenarioScript.log_num;
	}

	public void LoadBackLog(){
		if (logs != null){
			logs.CopyTo(LoadScenarioScript.logs, 0);
			logs_vs.CopyTo(LoadScenarioScript.logs_vs, 0);
			log_voice.CopyTo(LoadScenarioScript.log_voice, 0);
			LoadScenarioScript.log_num = log_num;
		}
	}

	/// <summary>
	/// Backlog entry 0 from the shown line.
	/// </summary>
	public void CallFirstlog(){
		LoadScenarioScript.logs[0] = (nowname == "empty" ? string.Empty : nowname) + nowtext;
		LoadScenarioScript.logs_vs[0] = nowvoice == "empty" ? 0 : 1;
		LoadScenarioScript.log_voice[0] = nowvoice;
		LoadScenarioScript.log_num = 1;
	}

	//既読
	public void SaveDidRead(){
		File.WriteAllLines(SaveDir + "didread", LoadScenarioScript.SenddidreadNum());
	}

	public void LoadDidRead(){
		if (File.Exists(SaveDir + "didread")){
			LoadScenarioScript.SendDidLoadData(File.ReadAllLines(SaveDir + "didread"));
		}
	}

	public void SaveDidCG(string name){
		AddRecord("didcg", name);
	}

	public void SaveDidScene(string name){
		AddRecord("didscene", name);
	}

	public void EndingFlgSave(string name){
		AddRecord("endingflg", name);
	}

	public bool ChackEndingFlg(string name){
		return ChackRecord("endingflg", name);
	}

	static bool ChackRecord(string file, string name){
		return File.Exists(SaveDir + file) && File.ReadAllLines(SaveDir + file).Contains(name);
	}

	//一度だけ記録する
	static void AddRecord(string file, string name){
		if (!ChackRecord(file, name)){
			File.AppendAllLines(SaveDir + file, new string[] {name});
		}
	}

	/// <summary>
	/// The lines of system/charaname, "name = r g b" each.
	/// </summary>
	public string[] LoadCharaName(){
		return File.ReadAllText(Application.dataPath + "/../../GameMaterial/system/charaname").Split(new char[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
