/*
 * Runs the in-game message window of a scenario player. It types each line from LoadScenarioScript
 * into the window and moves on by click, Enter, wheel, auto mode or skip. Through immediate-mode
 * GUI it also draws the system buttons, a choice list, a sliding calendar, a full-screen black
 * cover and screen-shake effects. Start reads image names from the gamewindow file, lays the
 * windows out for the screen aspect and rebuilds the backlog according to the PlayerPrefs "from"
 * and "base" values. Update turns input and timers into shared flags (show_next_text, show_skip,
 * wait_select, clickbutton, waittime), and OnGUI draws from them and feeds hover state back
 * through HoverChack. Other scripts steer it through the static instanse and the public methods at
 * the end.
 */
using UnityEngine;
using System.Linq;
using System;
using System.IO;
using UnityEngine.UI;

public class CreateMessageWindowGUIScript : MonoBehaviour {

	/// <summary>
	/// Set in Start; other scripts reach the public methods below through this reference.
	/// </summary>
	public static CreateMessageWindowGUIScript instanse;

	/// <summary>
	/// Sprites for the message, name and choice windows, in the order of t2d[0..2]. Start gives
	/// them a top-left pivot and places them at (-640 + x, 360 - y), which turns top-left screen
	/// pixels into units centred on the 1280x720 frame, then disables their renderers.
	/// </summary>
	public SpriteRenderer[] sr;
	/// <summary>
	/// Non-empty lines of the gamewindow file, filled by systemRead.
	/// </summary>
	private string[] system;
	/// <summary>
	/// Window images: 0 message, 1 name, 2 choice. SetPos reads their sizes, so reload an image
	/// before calling it.
	/// </summary>
	private Texture2D[] t2d;
	/// <summary>
	/// Calendar images drawn by OnGUI: 0 panel, 1 month, 2 tens digit, 3 ones digit, 4 weekday;
	/// CalendarPv sets them.
	/// </summary>
	private Texture2D[] c2d;

	//右下メッセージWindow位置
	private Vector2[] pos = new Vector2 [3];

	//画面アスペクト補正
	private float winaspx;
	/// <summary>
	/// With winaspx above, added to every window, button and effect position so the 1280x720 layout
	/// sits centred in a fullscreen mode whose aspect is not 16:9. Awake and ChackFullScreen set
	/// them, and windowed mode zeroes them.
	/// </summary>
	private float winaspy;
	
	//右下メッセージwindowマージン
	private int[] msw_margin = new int[] {60,30,130,70};

	//選択肢マージン
	private int[] sel_margin2 = new int[] {10,20,30,80,150};
	/// <summary>
	/// Layouts for two to five options (sel_margin2 to sel_margin5). Index 0 is the left inset,
	/// index 1 is taken off the window width, and indices 3 upward are the row offsets from the
	/// window top, in order.
	/// </summary>
	private int[] sel_margin3 = new int[] {10,20,30,60,115,170};
	private int[] sel_margin4 = new int[] {10,20,30,80,110,140,170};
	private int[] sel_margin5 = new int[] {10,20,30,45,85,125,165,205};

	/// <summary>
	/// Image names for the message and name windows, read from gamewindow and switched by
	/// ChangeWindow.
	/// </summary>
	private string mes_window;
	private string name_window;

	//名前window表示マージン
	private int[] naw_margin = new  int[4];

	//ホバーフラグ
	private int[] nowflg = new int[20];
	/// <summary>
	/// Hover state last acted on, paired with nowflg. An image swap or hover sound happens only
	/// when the two differ. Indices 1–7 match the system button tooltips "1"–"7", and 11–15 the
	/// choice tooltips "11"–"15".
	/// </summary>
	private int[] didflg = new int[20];

	/// <summary>
	/// Length of t2d and t3d; t2d needs at least three slots.
	/// </summary>
	private int size = 4;

	//背景スプライト変数
	private Texture2D[] t3d;

	//揺れ変数//
	private Texture2D qed;
	/// <summary>
	/// Quake time left in seconds, plus a count of repaints since QuakeEffect that picks the start
	/// step and the sway direction. The shock and impact fields below follow the same pattern.
	/// </summary>
	private float qtimer;
	private int qcnt;
	private Vector2 qpos = new Vector2(0, 0);

	//SHK変数//
	private Texture2D shk;
	private float shktimer;
	private int shkcount;
	private Vector2 shkpos = new Vector2(0, 0);

	//IMP変数//
	private Texture2D imp;
	private float imptimer;
	private int impcount;
	private Vector2 imppos = new Vector2(0, 0);

	/// <summary>
	/// One opaque black pixel, stretched over the screen while blsw is true.
	/// </summary>
	private Texture2D bgblack;
	/// <summary>
	/// Black cover flag. OnGUI draws the cover after the windows and calendar, so it hides them,
	/// and before the shake effects, which appear over it.
	/// </summary>
	private bool blsw;//background switch

	/// <summary>
	/// Set once a scene change is requested. Update then counts acrosstimer down and loads
	/// lebelname.
	/// </summary>
	private bool acrossnow;
	private string lebelname = string.Empty;

	//QSAVE QLOAD 変数
	private bool Qloadsw = true;

	/// <summary>
	/// Button image names from gamewindow: the plain name, the _on name used while hovered or
	/// active, and the N name used for the four save/load buttons when TypeScene is set. The other
	/// buttons below use the same three-name layout.
	/// </summary>
	private string Sys_auto;
	private string Sys_auto_on;
	private string Sys_autoN;
	
	private string Sys_skip;
	private string Sys_skip_on;
	private string Sys_skipN;
	private string Sys_config;
	private string Sys_config_on;
	private string Sys_configN;
	
	private string Sys_qsave;
	private string Sys_qsave_on;
	private string Sys_qsaveN;
	private string Sys_qload;
	private string Sys_qload_on;
	private string Sys_qloadN;
	
	private string Sys_save;
	private string Sys_save_on;
	private string Sys_saveN;
	private string Sys_load;
	private string Sys_load_on;
	private string Sys_loadN;

	//スクリーン変更に対応した
	private bool oldFscreen;

	private Texture2D[] texturemeter;
	private int[] meterpara = new int[2];
	private int[] metersw = new int[2];
	private int parametersize = 10;
	
	private Texture2D[] texturemw;
	private int monthweeksw;
	private int[] monthweekpara = new int[2];
	private int skipmonthweek;

	/// <summary>
	/// Parallel arrays filled by CharaNameSet; NameColor[i] is the colour for CharaName[i].
	/// </summary>
	private string[] CharaName;
	private Color[] NameColor;

	//選択システム
	private int CursorNum;
	private int[] selectsw = new int[5];
	/// <summary>
	/// Hover release timer in seconds, reduced on each GUI event that has no tooltip.
	/// </summary>
	private float timecount = 0;
	/// <summary>
	/// Current choice data, replaced by the array passed to Callselectdialog. Entry 0 picks the
	/// layout: "5", "7", "9" or "11" for two to five options, and the code reads indices 1 up to
	/// that number minus one. Option n jumps to jumpstg[2n-1] and shows the text jumpstg[2n].
	/// </summary>
	private static string[] jumpstg = new string[20];

	//フィードアウトイン時間
	private float acrosstimer = 0.5f;

	//マウスホイール入力
	private float scroll;

	//フェード待ち時間
	private float feedcnt;

	/// <summary>
	/// System button images in order: auto, skip, config, quick save, quick load, save, load. OnGUI
	/// gives them the tooltips "1"–"7", and Update, KeyBoardControll and HoverChack swap in the
	/// plain or _on image as state changes.
	/// </summary>
	private Texture2D[] btn ;
	private int buttonMargin = 24;
	private int buttonsize = 7;
	/// <summary>
	/// Top-left corners of the seven buttons, computed by SetPos.
	/// </summary>
	private Vector2[] bpos = new Vector2 [7];

	/// <summary>
	/// Tooltip of the control under the pointer in the current GUI event, as read by HoverChack.
	/// </summary>
	private string hover;
	/// <summary>
	/// Counts GUI events in a row with no tooltip under the pointer, and resets to 0 while the
	/// pointer is on any button or choice. A click advances text only once this exceeds 4, so a
	/// click on a button does not move the scenario.
	/// </summary>
	private int hosw = 0;

	/// <summary>
	/// Frames of the page-break indicator. Slots 0–9 load Pagebreak9 down to Pagebreak0, 10–20
	/// repeat Pagebreak0, 21–29 play the frames back in reverse, and 30–39 are transparent.
	/// Stepping line_num every 80 ms therefore shows 2.4 s of animation, then 0.8 s of nothing.
	/// </summary>
	private Texture2D[] t_line = new Texture2D[40];

	/// <summary>
	/// Milliseconds the calendar stays on screen; OnGUI draws it while this is above zero.
	/// </summary>
	private float Calenderf;
	/// <summary>
	/// Calendar x in GUI pixels. It starts at -1000 and reaches 0 after ten frames.
	/// </summary>
	private int CalenderPosx = -1000;
	/// <summary>
	/// Index into t_line, held at 39 (a transparent frame) while text is typing.
	/// </summary>
	private int line_num;

	//文字表示
	private GUIStyle[] style = new GUIStyle[3];
	/// <summary>
	/// Empty style, so the system buttons draw only their images.
	/// </summary>
	private GUIStyle Buttonstyle = new GUIStyle();

	//選択択のスタイル
	private GUIStyle[] selectstyle = new GUIStyle[10];

	//ゲーム画面変更フラグ
	private int cfwcnt = 0;
	
	//表示する文章を抜き出す
	private int m_textPos = 0;
	/// <summary>
	/// Real time in milliseconds of the last typing or indicator step.
	/// </summary>
	private int m_curTim = 0;
	/// <summary>
	/// Milliseconds between typing steps. It is shared (static) and keeps the last value mapped
	/// from WordaSpeed, 100 until the first mapping.
	/// </summary>
	private static int speed = 100;
	
	/// <summary>
	/// Text drawn in the message window; typing rewrites it with ever longer prefixes of text.
	/// </summary>
	private string show_message = "empty";
	/// <summary>
	/// Name drawn in the name window while show_name_window is set.
	/// </summary>
	public string show_name = string.Empty;

	//ノベルモードスイッチ
	public bool DialogSwitch = false;

	//入力不可スイッチ
	public bool stop_scenario = false;

	//シナリオ等遷移位置把握variable
	public bool TypeScene = false;

	//選択肢スイッチ
	public bool wait_select = false;

	//ボタンフラグ
	public bool clickbutton = false;

	//messagewindow表示スイッチ
	public bool show_msg_window = false;

	//名前Winodw表示
	public bool show_name_window = false;

	//次の文章までの切り替え（あくまでクリックした場合）
	public bool show_next_text = false;

	//skip機能切り替え
	public bool show_skip = false;
	/// <summary>
	/// Copy of the save system's NonReadSkip setting, taken once in Start. Together with didc it
	/// stops a skip once (see Update).
	/// </summary>
	public bool System_show_skip = false;
	/// <summary>
	/// Set to 1 by that one stop; this class never sets it back to 0.
	/// </summary>
	public int didc;

	public bool AutoModeSwitch = false;

	//強制待ち
	public bool TutoWait = false;

	//サブシーン用文字進行制御
	public bool oneshot1 = false;

	//スキップボタン、キーボード処理カウント
	private int skipcnt = 0;
	/// <summary>
	/// Frames between skip steps, for both Ctrl skip and button/K skip. At 4 and 60 frames per
	/// second, skip moves 15 lines a second.
	/// </summary>
	public int skipcnta = 4;
	
	//Auto,Skip最小時間
	public float clickbuttontimer = 0;

	//強制待ち、文字送りwaittime、文字後送りwaittime、
	public float waittime = 0;
	/// <summary>
	/// Seconds the current line has been fully shown in auto mode.
	/// </summary>
	public float autotime = 0;

	//スクリーンshot機能待ち時間
	private float oneshottime = 0;
	private int oneshotpoint = 0;

	//文字切り替え速度基本速度
	private int WordaSpeed = 0;
	/// <summary>
	/// Auto speed copied from the save system. The auto advance waits 4/AutoSpeed seconds in
	/// integer arithmetic: 1 gives 4 s, 2 gives 2 s, and 3 or 4 give 1 s.
	/// </summary>
	private int AutoSpeed = 0;

	//文字色退避
	private Color didcolor;

	//次の文章
	private string text = null;
	/// <summary>
	/// Length of the current line as reported by LoadScenarioScript. Typing ends when m_textPos
	/// passes both this and text.Length.
	/// </summary>
	private int text_length = 0;
	/// <summary>
	/// The line held before the most recent load. Update shows it while a choice is open.
	/// </summary>
	private string backupmes;

	/// <summary>
	/// Value of PlayerPrefs "from" at Start, naming the scene that loaded this one.
	/// </summary>
	private string GameFrom;

	/// <summary>
	/// Makes the first Update apply the saved BGM, SE and voice volumes, once.
	/// </summary>
	private bool FirstSystem;
	/// <summary>
	/// Set when Start clears the backlog. The next oneshot finish then calls CallFirstlog once.
	/// </summary>
	private bool LogFirstResetSwitch = false;

	// Use this for initialization
	void Awake(){
		// Records the screen mode and, in fullscreen, computes the centring offset. A display
		// taller than 16:9 keeps the width at 1280 and splits the extra height: 1680x1050 gives a
		// height of 1280*1050/1680 = 800 and winaspy = 40. Otherwise the height stays at 720:
		// 2560x1080 gives a width of about 1706.7 and winaspx of about 213.3, and an exact 16:9
		// display gives 0.
		oldFscreen = Screen.fullScreen;
		
		if (Screen.fullScreen){
			if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9){
				float fix_w = 1280*Screen.currentResolution.height;
				float fix_h = fix_w/Screen.currentResolution.width;
				winaspy = (fix_h-720)/2;
			}else{
				float fix_h = 720*Screen.currentResolution.width;
				float fix_w = fix_h/Screen.currentResolution.height;
				winaspx = (fix_w-1280)/2;
			}
		}
	}

	/// <summary>
	/// Setup runs in an order later steps rely on. "from" is read before it is overwritten, and
	/// gamewindow is read before the images named in it load. SetPos runs only once t2d holds real
	/// images, and the backlog is rebuilt per source scene before "base" becomes "GameMain".
	/// QSaveQLoadScript.instanse must already be set, since it is used throughout.
	/// </summary>
	void Start () {
		
		GameObject camera = GameObject.Find("Main Camera");
		camera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);

		GameFrom = PlayerPrefs.GetString("from");

		
		// Written right after the read. A later reload of this scene sees "GameMain" unless the
		// leaving code sets "from" first, as quick load does with "LoadScene".
		PlayerPrefs.SetString("from", "GameMain");
		// Any jump target sets TypeScene, which draws the quick save, quick load, save and load
		// buttons as inactive N images.
		if (PlayerPrefs.GetString("jumptarget") != string.Empty){
			TypeScene = true;
		}

		instanse = this;

		// The last ten indicator frames are single transparent pixels.
		for (int i=30;i<40;i++){
			t_line[i] = new Texture2D(1,1);
			t_line[i].SetPixel (0, 0, new Color(0,0,0,0));
			t_line[i].Apply();
		}
		
		t_line[0] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak9");
		t_line[1] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak8");
		t_line[2] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak7");
		t_line[3] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak6");
		t_line[4] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak5");
		t_line[5] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak4");
		t_line[6] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak3");
		t_line[7] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak2");
		t_line[8] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak1");
		t_line[9] = FileLoad.LoadTexture2D(@"sysimage", @"Pagebreak0");
		t_line[10] = t_line[9];
		t_line[11] = t_line[9];
		t_line[12] = t_line[9];
		t_line[13] = t_line[9];
		t_line[14] = t_line[9];
		t_line[15] = t_line[9];
		t_line[16] = t_line[9];
		t_line[17] = t_line[9];
		t_line[18] = t_line[9];
		t_line[19] = t_line[9];
		t_line[20] = t_line[9];
		t_line[21] = t_line[8];
		t_line[22] = t_line[7];
		t_line[23] = t_line[6];
		t_line[24] = t_line[5];
		t_line[25] = t_line[4];
		t_line[26] = t_line[3];
		t_line[27] = t_line[2];
		t_line[28] = t_line[1];
		t_line[29] = t_line[0];

		FirstSystem = true;

		// Read once here; later changes of the setting do not reach this copy.
		System_show_skip = QSaveQLoadScript.instanse.NonReadSkip;

		t2d = new Texture2D[size];
		t3d = new Texture2D[size];

		// Placeholder textures so every slot is non-null before the real images load.
		for(int i=0;i<size;i++){
			t3d[i] = new Texture2D (0, 0);
			t2d[i] = new Texture2D(0, 0);
		}

		// This still fills the static array; Callselectdialog later replaces it.
		for (int i=0;i<20;i++){
			nowflg[i] = 0;
			didflg[i] = 0;
			jumpstg[i] = string.Empty;
		}


		c2d = new Texture2D[5];
		
		for(int i=0;i<5;i++){
			c2d[i] = new Texture2D(0, 0);
		}
		

		// Must run before the loads below, since it fills mes_window, name_window and every button
		// name.
		systemRead();

		bgblack = new Texture2D(1, 1);
		bgblack.SetPixel (0, 0, new Color(0, 0, 0, 1));
		bgblack.Apply();

		// t2d[3] keeps its empty placeholder.
		t2d[0] = FileLoad.LoadTexture2D(@"sysimage", mes_window);
		t2d[1] = FileLoad.LoadTexture2D(@"sysimage", name_window);
		t2d[2] = FileLoad.LoadTexture2D(@"sysimage", "choice_window");
		
		//画面サイズ
		SetPos();
		
		sr[0].sprite = Sprite.Create(t2d[0], new Rect(0, 0, t2d[0].width, t2d[0].height),new Vector2(0,1), 1.0f);
		sr[0].transform.localPosition = new Vector3(-640 +  pos[0].x, 360 -  pos[0].y, 0);
		sr[1].sprite = Sprite.Create(t2d[1], new Rect(0, 0, t2d[1].width, t2d[1].height),new Vector2(0,1), 1.0f);
		sr[1].transform.localPosition = new Vector3(-640 +  pos[1].x, 360 -  pos[1].y, 0);

		sr[2].sprite = Sprite.Create(t2d[2], new Rect(0, 0, t2d[2].width, t2d[2].height),new Vector2(0,1), 1.0f);
		sr[2].transform.localPosition = new Vector3(-640 +  pos[2].x, 360 -  pos[2].y, 0);

		style[0] = new GUIStyle();
		style[0].fontSize = 28;
		style[0].richText = true;
		style[0].wordWrap = true;
		style[0].alignment = TextAnchor.UpperLeft;
		style[0].normal.textColor = Color.white;

		style[1] = new GUIStyle();
		style[1].fontSize = 28;
		style[1].richText = true;
		style[1].wordWrap = false;
		style[1].alignment = TextAnchor.MiddleCenter;
		style[1].normal.textColor = Color.white;

		style[2] = new GUIStyle ();
		style[2].fontSize = 22;
		
		// 最初は非表示にしておく
		sr[0].GetComponent<Renderer>().enabled = false;
		sr[1].GetComponent<Renderer>().enabled = false;
		sr[2].GetComponent<Renderer>().enabled = false;

		btn = new Texture2D[buttonsize];
		for(int i=0;i<buttonsize;i++){
			btn[i] = new Texture2D(0, 0);
		}

		btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
		btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip);
		btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config);
		btn[3] = FileLoad.LoadTexture2D(@"sysimage", Sys_qsave);
		btn[4] = FileLoad.LoadTexture2D(@"sysimage", Sys_qload);
		btn[5] = FileLoad.LoadTexture2D(@"sysimage", Sys_save);
		btn[6] = FileLoad.LoadTexture2D(@"sysimage", Sys_load);
		if (TypeScene){
			btn[3] = FileLoad.LoadTexture2D(@"sysimage", Sys_qsaveN);
			btn[4] = FileLoad.LoadTexture2D(@"sysimage", Sys_qloadN);
			btn[5] = FileLoad.LoadTexture2D(@"sysimage", Sys_saveN);
			btn[6] = FileLoad.LoadTexture2D(@"sysimage", Sys_loadN);
		}

		string path = string.Empty;
		// Quick load stays disabled until a quick save unless the file savedata00d already exists
		// in the SaveData folder.
		path = Application.dataPath +"/../../GameMaterial/SaveData" +"/savedata"+"00"+"d";
		
		if(!File.Exists(path)){
			Qloadsw = false;
		}

		// Ten choice styles, of which OnGUI draws the first five. Callselectdialog rebuilds all
		// ten for each new choice.
		for (int i=0;i<10;i++){
			selectstyle[i] = new GUIStyle();
			selectstyle[i].fontSize = 22;
			selectstyle[i].richText = true;
			selectstyle[i].wordWrap = true;
			selectstyle[i].alignment = TextAnchor.UpperCenter;
			selectstyle[i].normal.textColor = Color.white;
		}

		CharaNameSet();

		// Coming from the title or scene mode, text starts on the line after line 0 (or the replay's
		// label), and the next advance runs the line after the shown one. The first
		// backlog entry is rebuilt from the save system's stored voice, text and name.
		if(GameFrom == "GameTitle" || GameFrom == "SceneMode"){
			show_next_text = false;
			m_textPos = 0;
			CreateSoundScript.instanse.StopSound();
			LoadScenarioScript.ShowTextNumPlus();
			backupmes = text;
			text = LoadScenarioScript.GetShowText();
			text_length = LoadScenarioScript.GetShowTextLength();

			FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 1.1f);

			string voicename = QSaveQLoadScript.instanse.ReturnVoicename();
			string logtext = QSaveQLoadScript.instanse.ReturnText();
			string nametext = QSaveQLoadScript.instanse.ReturnName();

			show_msg_window = true;

			// A voice name of "" or "empty" means no voice; logs_vs is 1 when entry 0 has one and
			// 0 otherwise.
			if (voicename != string.Empty && voicename != "empty"){

				LoadScenarioScript.log_voice[0] = voicename;
				LoadScenarioScript.logs_vs[0] = 1;
			}else{
				LoadScenarioScript.log_voice[0] = "empty";
				LoadScenarioScript.logs_vs[0] = 0;
			}
			
			// The backlog now holds exactly one entry.
			LoadScenarioScript.log_num = 1;
			
			// A name of "empty" leaves the entry as the text alone; any other name goes directly
			// in front of the text.
			if (nametext == "empty"){
				LoadScenarioScript.logs[0] = logtext;
				
			}else{
				LoadScenarioScript.logs[0] = nametext + string.Empty + logtext;
			}
			
		}
		// On return from save, load or config, the black cover goes up and the backlog and game
		// state are restored. show_next_text true makes the restored line wait for a click instead
		// of typing again.
		if (GameFrom == "SaveScene" || GameFrom == "LoadScene" || GameFrom == "GameConfig"){
			blsw = true;
			QSaveQLoadScript.instanse.LoadBackLog();
			QSaveQLoadScript.instanse.AgainGameData1();
			QSaveQLoadScript.instanse.AgainGameData2();
			CreateVoiceScript.instanse.StopVoice();
			show_msg_window = true;
			show_next_text = true;
			clickbutton = false;
			wait_select = false;
			show_skip = false;
			clickbutton = false;
		}
		// On return from the map, state is restored the same way. One new backlog entry (saved
		// voice and text, no name) is then appended at log_num, and log_num moves past it.
		if (GameFrom == "GameMap"){
			blsw = true;
			QSaveQLoadScript.instanse.LoadBackLog();
			QSaveQLoadScript.instanse.AgainGameData1();
			QSaveQLoadScript.instanse.AgainGameData2();
			CreateVoiceScript.instanse.StopVoice();
			clickbutton = false;


			string voicename = QSaveQLoadScript.instanse.ReturnVoicename();
			// This local shadows the text field, which stays untouched.
			string text = QSaveQLoadScript.instanse.ReturnText();

			Debug.Log(voicename);
			

			if (voicename != string.Empty && voicename != "empty"){
				
				LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = voicename;
				LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 1;
			}else{
				LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = "empty";
				LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 0;
			}

			LoadScenarioScript.logs[LoadScenarioScript.log_num] = text;
			LoadScenarioScript.log_num++;
		}
		// Any "base" other than "GameMain" clears the backlog, and LogFirstResetSwitch remembers
		// to call CallFirstlog later.
		if (PlayerPrefs.GetString("base") != "GameMain"){
			LoadScenarioScript.resetlog();
			LogFirstResetSwitch = true;
		}
		// After a load or a start from the title, entry 0 is rebuilt as in the title branch. It
		// runs after the clear above, so the entry survives.
		if (PlayerPrefs.GetString("base") == "LoadGame" || PlayerPrefs.GetString("base") == "GameTitle"){
			string voicename = QSaveQLoadScript.instanse.ReturnVoicename();
			string text = QSaveQLoadScript.instanse.ReturnText();
			string nametext = QSaveQLoadScript.instanse.ReturnName();

			if (voicename != string.Empty && voicename != "empty"){
				
				LoadScenarioScript.log_voice[0] = voicename;
				LoadScenarioScript.logs_vs[0] = 1;
			}else{
				LoadScenarioScript.log_voice[0] = "empty";
				LoadScenarioScript.logs_vs[0] = 0;
			}
			
			LoadScenarioScript.log_num = 1;
			
			if (nametext == "empty"){
				LoadScenarioScript.logs[0] = text;
				
			}else{
				LoadScenarioScript.logs[0] = nametext + string.Empty + text;
			}
		}

		
		// Set last, so every check above sees the previous value.
		PlayerPrefs.SetString("base", "GameMain");
		WordaSpeed = QSaveQLoadScript.instanse.WordSpeed;
		AutoSpeed = QSaveQLoadScript.instanse.AutoSpeed;

		QSaveQLoadScript.instanse.LoadDidRead();
		
		// Empty placeholders until an effect loads the screenshot.
		qed = new Texture2D(0, 0);
		shk = new Texture2D(0, 0);
		imp = new Texture2D(0, 0);
		Debug.Log("startend");
	}

	/// <summary>
	/// Lays out in 1280x720 GUI pixels. The message window is centred on the bottom edge, the name
	/// window sits directly above it, and the choice window is centred with its bottom at y = 360;
	/// all three then shift by winaspx and winaspy. Buttons sit 25 px above the message window's
	/// bottom, measured from its right edge: a 1200 px window at x 40 puts button 0 at 40 + 1200 -
	/// 160 - 800 = 280.
	/// </summary>
	void SetPos(){
		pos[0] = new Vector2(640 - t2d[0].width/2,720-t2d[0].height);
		pos[1] = new Vector2(pos[0].x,pos[0].y-t2d[1].height);
		pos[2] = new Vector2(640 - t2d[2].width/2,360 - t2d[2].height);

		for (int i=0;i<3;i++){
			pos[i].x += winaspx;
			pos[i].y += winaspy;
		}

		bpos[0] = new Vector2(pos[0].x + t2d[0].width - 160 - 800,pos[0].y + t2d[0].height - 25);
		bpos[1] = new Vector2(pos[0].x + t2d[0].width - 160 - 702,pos[0].y + t2d[0].height - 25);
		bpos[2] = new Vector2(pos[0].x + t2d[0].width - 160 - 606,pos[0].y + t2d[0].height - 25);
		bpos[3] = new Vector2(pos[0].x + t2d[0].width - 160 - 510,pos[0].y + t2d[0].height - 25);
		bpos[4] = new Vector2(pos[0].x + t2d[0].width - 160 - 412,pos[0].y + t2d[0].height - 25);
		bpos[5] = new Vector2(pos[0].x + t2d[0].width - 160 - 315,pos[0].y + t2d[0].height - 25);
		bpos[6] = new Vector2(pos[0].x + t2d[0].width - 160 - 217,pos[0].y + t2d[0].height - 25);
	}

	//キャラクター名と色を読み込む	
	void CharaNameSet(){
		// Each line from LoadCharaName is split on spaces and '=' with empty pieces dropped,
		// giving a name and three 0–255 components. "A = 255 128 0" becomes name A with colour (1,
		// 0.502, 0). A name containing a space splits apart, a line with fewer than four pieces
		// throws, and float.Parse uses the current culture.
		string[] temporary;
		string[] temporary2;
		char[] charchu = {' ','='};
		float red = 0;
		float green = 0;
		float blue = 0;
		
		temporary = QSaveQLoadScript.instanse.LoadCharaName();
		CharaName = new string[temporary.Length];
		NameColor = new Color[temporary.Length];
		
		for (int i = 0; i < temporary.Length; i++){
			temporary2 = temporary[i].Split (charchu, StringSplitOptions.RemoveEmptyEntries);
			CharaName[i] = temporary2[0];
			red = float.Parse(temporary2[1]);
			green = float.Parse(temporary2[2]);
			blue = float.Parse(temporary2[3]);
			NameColor[i] = new Color(red/255,green/255,blue/255,1.0f);
		}
	}

	// Update is called once per frame
	void Update () {

		// Update first handles input while no background change runs (chenge_bg_prosses 0) and no
		// dialog is open. Then come Ctrl skip, forced waits, choices, the calendar, scene changes,
		// Escape and the screen mode. Most branches that load a line repeat the same steps: keep
		// the text colour in didcolor, reset it to white, clear show_next_text and m_textPos, call
		// ShowTextNumPlus, keep the old text in backupmes, and fetch the new text and its length.
		// A positive wheel value counts as an advance everywhere below.
		scroll = Input.GetAxis("Mouse ScrollWheel");
		// Set when a press moved the scenario on this frame, so the wait it reached ignores it.
		bool advanced = false;

		if (Sprite2DBGImageScript.chenge_bg_prosses == 0 && !DialogSwitch){
			if (QSaveQLoadScript.instanse.didbgano
			    && oneshotpoint == 4 && oneshot1){
				show_msg_window = false;
				if (oneshottime == 1.0f){
					FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.1f);
				}
				if (oneshottime != 0){
					oneshottime -= Time.deltaTime;
					if (oneshottime < 0){
						oneshottime = 0;
					}
				}else{
					QSaveQLoadScript.instanse.AgainGameData2();
					if (LoadScenarioScript.log_num < 2){
						LoadScenarioScript.log_num = 0;
						LoadScenarioScript.logs_vs[0] = 0;
					}else{
						LoadScenarioScript.logs_vs[LoadScenarioScript.log_num-2] = 0;
						LoadScenarioScript.log_num-=2;
					}
					oneshotpoint = 0;
					oneshot1 = false;
					show_msg_window = true;
					FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 0.1f);
				}
			}
			// An open scroll view or stop_scenario skips all input, typing and wait handling
			// below, up to the lockout countdown.
			if (!CreateScrollViewGUIScript.show_flag && !stop_scenario){
				//メッセージウィンドウ表示切り替え
				if (show_msg_window == false){
					// clickbutton is true while a click belongs to a GUI button or a choice, so
					// that click cannot show the window or advance.
					if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || (Input.GetMouseButtonDown(0) && !clickbutton)){
						//動作とまらないように
						show_msg_window = true;
						ChengeActive(show_msg_window);
					}
				}
				// Space or right click toggles the window; in that frame the advance checks are
				// skipped.
				if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(1)){
					show_msg_window = !show_msg_window;
					ChengeActive(show_msg_window);
				}else{
					//次の文章へ進む
					if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) 
					   || scroll > 0 || (Input.GetMouseButtonDown(0) && !clickbutton)){
						// An advance needs a fully shown line, no choice or skip, and hosw above
						// 4, which holds only after the pointer has been off every button for
						// several GUI events.
						if(show_msg_window && show_next_text && !wait_select && !show_skip && hosw > 4 ){
							// Unless VoiceOffChangePage is set, the current voice is cut when the
							// page turns.
							if (!QSaveQLoadScript.instanse.VoiceOffChangePage){
								CreateVoiceScript.instanse.StopVoice();
							}
							didcolor = style[0].normal.textColor;
							style[0].normal.textColor = Color.white;
							show_next_text = false;
							m_textPos = 0;
							LoadScenarioScript.ShowTextNumPlus();
							backupmes = text;
							text = LoadScenarioScript.GetShowText();
							text_length = LoadScenarioScript.GetShowTextLength();
							advanced = true;
						}
					}
					//あるところまでしか進まなくする処理	
					if (!advanced && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) 
					     || scroll > 0 || (Input.GetMouseButtonDown(0) && !clickbutton))){
						// A press while typing shows the whole line at once. The typing step then
						// passes the end on its next tick and sets show_next_text.
						if (show_msg_window && !show_next_text && ! wait_select && !show_skip){
							m_textPos = text.Length;
							show_message = text;
						}
					}
				}
				if (oneshot1){
					if (oneshotpoint == 5){
						oneshotpoint = 4;
						show_msg_window = false;
					}
					
					// A oneshot1 raised by another script, with oneshotpoint at 0, ends here in
					// one frame. Game data and backlog are restored, the window shows and waits
					// for a click, the cover drops and a fade-in starts. The first backlog entry
					// is rebuilt once if Start cleared the log.
					if (oneshotpoint == 0){
						QSaveQLoadScript.instanse.AgainGameData2();
						QSaveQLoadScript.instanse.LoadBackLog();
						oneshot1 = false;
						blsw = false;
						clickbutton = false;
						show_msg_window = true;
						show_next_text = true;
						show_skip = false;
						if (LogFirstResetSwitch){
							QSaveQLoadScript.instanse.CallFirstlog();
							LogFirstResetSwitch = false;
						}
						FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 0.1f);
					}
				}
				//文字送り処理
				if (waittime == 0 && !TutoWait){
					if (show_msg_window && ! show_next_text){
						
						// 経過時間を取得 ミリ秒単位
						int time = (int)(Time.realtimeSinceStartup * 1000);
						
						// WordaSpeed picks milliseconds per character: 1 → 30, 2 → 10, 3 → 1, and
						// 4 → 1 plus an extra character every frame. Any other value keeps the
						// previous speed.
						if (WordaSpeed == 1){
							speed = 30;
						}
						if (WordaSpeed == 2){
							speed = 10;
						}
						if (WordaSpeed == 3){
							speed = 1;
						}
						if (WordaSpeed == 4){
							speed = 1;
							m_textPos++;
						}
						
						// 経過時間が速度以上になったら文字を進める
						if (time - m_curTim >= speed) {
							m_curTim = time;
							// m_textPos runs from 0 to the length; one step past it shows the full
							// text and marks the line complete. Substring is only called while
							// m_textPos is within text.Length.
							if (m_textPos <= text_length && m_textPos <= text.Length) {
								if (text != null){
									show_message = text.Substring(0, m_textPos);
								}
								m_textPos ++;
							}else{
								show_message = text;
								show_next_text = true;
							}
						}
						// Holds the indicator on a transparent frame while typing.
						line_num = 39;
					}else{
						// With the line complete or the window hidden, the indicator steps one
						// frame every 80 ms and wraps from 39 to 0.
						int time = (int)(Time.realtimeSinceStartup * 1000);
						speed = 80;
						if (time - m_curTim >= speed) {
							m_curTim = time;
							line_num ++;
							if (line_num > 39){
								line_num = 0;
							}
						}
					}
					//文章WaitTimeの経過
				}else if (!TutoWait){
					if (!advanced && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) 
					    || scroll > 0 || (Input.GetMouseButtonDown(0) && !clickbutton))){
						// A later advance input cuts the wait short; the one that reached the wait
						// does not. The countdown below then reaches below zero and loads the next
						// line in the same frame.
						waittime = 0;
					}
					// The window shows no text during a wait. When the countdown passes zero, the
					// next line loads and types, and clickbutton is released.
					show_message = string.Empty;
					waittime -= Time.deltaTime;
					if (waittime < 0){
						waittime = 0;
						didcolor = style[0].normal.textColor;
						style[0].normal.textColor = Color.white;
						show_next_text = false;
						m_textPos = 0;
						LoadScenarioScript.ShowTextNumPlus();
						backupmes = text;
						text = LoadScenarioScript.GetShowText();
						text_length = LoadScenarioScript.GetShowTextLength();
						clickbutton = false;
					}
				}
				//オートモード解除
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) 
				    || scroll > 0 || (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.A))){
					// Any advance input, a left click anywhere or A ends auto mode. The 0.1 s
					// lockout stops KeyBoardControll, later in this frame, from turning auto back
					// on with the same A press.
					if (AutoModeSwitch && !clickbutton){
						clickbuttontimer = 0.1f;
						AutoModeSwitch = false;
						btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
					}
				}
				//次の文章に進む！
				if (AutoModeSwitch && show_next_text && !wait_select){
					// Counts only while the line is complete and no choice is open. Past
					// 4/AutoSpeed seconds the next line loads and the count restarts.
					autotime += Time.deltaTime;
					if (autotime > 4/AutoSpeed){
						autotime = 0;
						didcolor = style[0].normal.textColor;
						style[0].normal.textColor = Color.white;
						show_next_text = false;
						m_textPos = 0;
						LoadScenarioScript.ShowTextNumPlus();
						backupmes = text;
						text = LoadScenarioScript.GetShowText();
						text_length = LoadScenarioScript.GetShowTextLength();
					}
				}
				// These inputs, without Ctrl, end a running skip. One more line loads and is shown
				// in full, the skip image resets, and the 0.1 s lockout keeps KeyBoardControll
				// from reading the same key this frame.
				if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.K) 
				    || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) 
				    || Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.C) 
				    || Input.GetKeyDown(KeyCode.F1) || Input.GetKeyDown(KeyCode.F2)){
					if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl)){
						if (show_skip && ! wait_select){
							didcolor = style[0].normal.textColor;
							style[0].normal.textColor = Color.white;
							show_next_text = false;
							m_textPos = 0;
							clickbuttontimer = 0.1f;
							show_name_window = false;
							
							LoadScenarioScript.ShowTextNumPlus();
							backupmes = text;
							text = LoadScenarioScript.GetShowText();
							text_length = LoadScenarioScript.GetShowTextLength();
							
							if (!wait_select){
								show_skip = false;
								
								m_textPos = text.Length;
								show_message = text;
							}
						}
						btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip);
						// With no lockout running, these inputs also clear show_skip and
						// clickbutton. This runs before KeyBoardControll, so K can still start a
						// skip in the same frame.
						if (clickbuttontimer == 0){
							show_skip = false;
							clickbutton = false;
						}
					}
				}
				// Releasing the mouse ends the click hold set by buttons and choices.
				if (Input.GetMouseButtonUp(0)){
					clickbutton = false;
				}
				//現在位置でスキップ開始
				if (show_skip && !wait_select 
				    && !Input.GetKey(KeyCode.LeftControl) 
				    && !Input.GetKey(KeyCode.RightControl)){
					// Button or K skip steps once every skipcnta frames. The next line loads with
					// m_textPos at full length, so it completes on the next typing tick; pending
					// waits are dropped and QChengeBGStart forces the background through. The
					// colour resets to white only when the lockout has under 0.5 s left.
					skipcnt--;
					if(skipcnt <= 0){
						skipcnt = skipcnta;
						show_skip = true;
						didcolor = style[0].normal.textColor;
						if (clickbuttontimer < 0.5){
							style[0].normal.textColor = Color.white;
						}
						show_next_text = false;
						waittime = 0;
						m_textPos = 0;
						show_name_window = false;
						LoadScenarioScript.ShowTextNumPlus();
						backupmes = text;
						text = LoadScenarioScript.GetShowText();
						text_length = LoadScenarioScript.GetShowTextLength();
						//あるところまでしか進まなくする処理	
						m_textPos = LoadScenarioScript.GetShowTextLength();
						waittime = 0;
						Sprite2DBGImageScript.chenge_bg_prosses = 0;
						Sprite2DBGImageScript.instanse.QChengeBGStart();
					}
				}
				// With NonReadSkip set, the first skip seen while didc is 0 is stopped, and didc
				// becomes 1.
				if (didc == 0 && System_show_skip && show_skip){
					show_skip = false;
					btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip);
					didc = 1;
				}
				// Background music is lowered while a voice plays, unless VoiceBGMDown is set. The
				// same check runs again after this block, outside its conditions.
				if (!QSaveQLoadScript.instanse.VoiceBGMDown){
					if (CreateVoiceScript.instanse.VoicePlayNow()){
						CreateSoundScript.instanse.low_switch = true;
					}else{
						CreateSoundScript.instanse.low_switch = false;
					}
				}
				
				// Keyboard shortcuts run only with the window shown and no choice, skip, click
				// hold or lockout.
				if (show_msg_window && !wait_select && !show_skip && ! clickbutton
				    && clickbuttontimer == 0){
					KeyBoardControll();
				}
			}
			// The lockout counts down only inside this block, so it pauses during a background
			// change or an open dialog.
			if (clickbuttontimer != 0){
				clickbuttontimer -= Time.deltaTime;
				if (clickbuttontimer < 0){
					clickbuttontimer = 0;
				}
			}
	    }
		
		if (!QSaveQLoadScript.instanse.VoiceBGMDown){
			if (CreateVoiceScript.instanse.VoicePlayNow()){
				CreateSoundScript.instanse.low_switch = true;
			}else{
				CreateSoundScript.instanse.low_switch = false;
			}
		}
		
		// Holding either Ctrl key steps one line every skipcnta frames, loading as the button skip
		// does but without calling QChengeBGStart. This path does not check the background-change
		// state.
		if (!DialogSwitch && !CreateScrollViewGUIScript.show_flag && !stop_scenario){
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)){
				if (! wait_select){
					skipcnt--;
					
					if(skipcnt <= 0){
						skipcnt = skipcnta;
						show_skip = true;
						didcolor = style[0].normal.textColor;
						if (clickbuttontimer < 0.5){
							style[0].normal.textColor = Color.white;
						}
						show_next_text = false;
						waittime = 0;
						m_textPos = 0;
						show_name_window = false;
						backupmes = text;
						LoadScenarioScript.ShowTextNumPlus();
						text = LoadScenarioScript.GetShowText();
						text_length = LoadScenarioScript.GetShowTextLength();
						//あるところまでしか進まなくする処理	
						m_textPos = LoadScenarioScript.GetShowTextLength();
						waittime = 0;
						Sprite2DBGImageScript.chenge_bg_prosses = 0;
					}
				}
			}else{
				if (! wait_select){
					
					// Releasing Ctrl shows the window, ends the skip and loads the next line to
					// type from its start. A pending wait is set to -1, so the wait branch loads
					// one more line on its next run.
					if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl)){
						show_msg_window = true;
						Sprite2DBGImageScript.chenge_bg_prosses = 0;
						show_skip = false;
						if (waittime != 0){
							waittime = -1;
						}
						show_next_text = false;
						m_textPos = 0;
						LoadScenarioScript.ShowTextNumPlus();
						backupmes = text;
						text = LoadScenarioScript.GetShowText();
						text_length = LoadScenarioScript.GetShowTextLength();
					}
				}
			}
		}

		// A forced wait hides both windows until a click or Enter, other than the press that
		// reached it, ends it and types the next line in the window shown again.
		if (TutoWait){
			if (!advanced && (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))){
				TutoWait = false;
				waittime = 0;
				show_msg_window = true;
				LoadScenarioScript.ShowTextNumPlus();
				text = LoadScenarioScript.GetShowText();
				text_length = LoadScenarioScript.GetShowTextLength();
				m_textPos = 0;
				show_next_text = false;
				clickbutton = false;
			}else{
				show_msg_window = false;
				show_name_window = false;
			}
		}
		
		// While a choice is open, the keyboard cursor is read and the window keeps showing
		// backupmes.
		if (wait_select){
			CursorControll();
			show_message = backupmes;
		}
		
		// During a oneshot, any voice is stopped every frame.
		if (oneshot1){
			CreateVoiceScript.instanse.StopVoice();
		}
		
		// The calendar runs down in milliseconds and slides in 100 px a frame.
		if (Calenderf > 0){
			Calenderf -= Time.deltaTime * 1000;
			if (CalenderPosx < 0){
				CalenderPosx += 100;
			}
		}

		// Runs on the first Update, after the Start methods of objects present at scene load.
		if (FirstSystem){
			CreateSoundScript.instanse.ChackBGMVol(QSaveQLoadScript.instanse.BGMvol);
			CreateSeScript.instanse.ChackSEVol(QSaveQLoadScript.instanse.SEvol);
			CreateVoiceScript.instanse.ChackVoiceVol(QSaveQLoadScript.instanse.CVMvol);
			FirstSystem = false;
		}
		
		// During a scene change, any key or click puts up the black cover. When acrosstimer (0.5 s
		// at first) drops below zero with a target set, the scene loads. The timer then goes to 1
		// s so the load is not requested every frame.
		if (acrossnow){
			if (Input.GetMouseButtonDown(0) || Input.anyKeyDown){
				blsw = true;
			}
			
			acrosstimer -= Time.deltaTime;
			
			if (acrosstimer < 0 && lebelname != string.Empty){
				Application.LoadLevel(lebelname);
				acrosstimer = 1.0f;
			}
		}
        
		//ゲーム終了確認へ
		if (Input.GetKeyDown(KeyCode.Escape) && !DialogSwitch 
		    && (Sprite2DBGImageScript.chenge_bg_prosses == 0)
		    && clickbuttontimer == 0){
			// Escape opens the end-game dialog. DiaReset closes it and sets a 0.1 s lockout, which
			// also blocks Escape until it runs out.
			DialogSwitch = true;
			InformationScript.instanse.LogEndGameMain();
		}


		// ChackFullScreen reacts to a mode change. In windowed mode the window is then forced back
		// to 1280x720 whenever its size differs.
		ChackFullScreen();

		if (!Screen.fullScreen){
			if (Screen.width != 1280 || Screen.height != 720){
				Screen.SetResolution(1280, 720, false);
			}
		}
	}

	#region 画面遷移
	/// <summary>
	/// Switches the screen mode in stages behind a fade, one stage per call chosen by cfwcnt. A
	/// change starts a 2 s fade-out and waits 0.8 s (feedcnt). Later calls put up the black cover,
	/// go windowed at 1280x720, apply the final mode and offsets with SetPos, then drop the cover
	/// and fade in.
	/// </summary>
	void ChackFullScWin () {
		//ゲーム画面可変対応（暗転を挟んでいます)
		if (feedcnt != 0){
			feedcnt -= Time.deltaTime;
			if (feedcnt < 0){
				feedcnt = 0;
			}
		}
		if (cfwcnt == 5){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}else if (cfwcnt == 4){
			cfwcnt = 0;
			blsw = false;
			FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 0.1f);
		}
		
		else if (cfwcnt == 3){
			if (oldFscreen){
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9){
					float fix_w = 1280*Screen.currentResolution.height;
					float fix_h = fix_w/Screen.currentResolution.width;
					Screen.SetResolution(1280, (int)fix_h, true);
					winaspy = (fix_h-720)/2;
				}else{
					float fix_h = 720*Screen.currentResolution.width;
					float fix_w = fix_h/Screen.currentResolution.height;
					Screen.SetResolution((int)fix_w, 720, true);
					winaspx = (fix_w-1280)/2;
				}
				SetPos();
			}else{
				Screen.SetResolution(1280, 720, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
			cfwcnt = 4;
		}else if (cfwcnt == 2){
			Screen.SetResolution(1280, 720, false);
			cfwcnt = 3;
		}else if (cfwcnt == 1 && feedcnt == 0){
			blsw = true;
			cfwcnt = 2;
		}
		
		else if (oldFscreen != Screen.fullScreen && cfwcnt == 0){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.1f);
			feedcnt = 0.8f;
			
			if (oldFscreen){
				Screen.SetResolution(1280, 720, false);
			}else{
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9){
					float fix_w = 1280*Screen.currentResolution.height;
					float fix_h = fix_w/Screen.currentResolution.width;
					Screen.SetResolution(1280, (int)fix_h, true);
					winaspy = (fix_h-720)/2;
				}else{
					float fix_h = 720*Screen.currentResolution.width;
					float fix_w = fix_h/Screen.currentResolution.height;
					Screen.SetResolution((int)fix_w, 720, true);
					winaspx = (fix_w-1280)/2;
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only when Screen.fullScreen changes. Going fullscreen, it first sets 1280x720 windowed,
	/// then the aspect-fitted fullscreen size, keeping one side at 1280 or 720 and deriving the
	/// other as in Awake. Going windowed, it restores 1280x720 and zeroes both offsets. SetPos then
	/// moves every window and button.
	/// </summary>
	void ChackFullScreen () {
		if (oldFscreen != Screen.fullScreen){
			oldFscreen = Screen.fullScreen;
			if (Screen.fullScreen){
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9){
					float fix_w = 1280*Screen.currentResolution.height;
					float fix_h = fix_w/Screen.currentResolution.width;
					Screen.SetResolution(1280, 720, false);
					Screen.SetResolution(1280, (int)fix_h, true);
					winaspy = (fix_h-720)/2;
				}else{
					float fix_h = 720*Screen.currentResolution.width;
					float fix_w = fix_h/Screen.currentResolution.height;
					Screen.SetResolution(1280, 720, false);
					Screen.SetResolution((int)fix_w, 720, true);
					winaspx = (fix_w-1280)/2;
				}	
				
				SetPos();
			}else{
				Screen.SetResolution(1280, 720, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Keyboard shortcuts, most playing sys_yes and setting a 0.4 s lockout. F1 calls
	/// SaveGameData(0) and enables quick load, and F2 calls LoadPageLoad(0) and reloads this scene.
	/// A toggles auto and K toggles skip. C, S and L save game data 99, the backlog and a
	/// screenshot, then leave for config, save or load.
	/// </summary>
	void KeyBoardControll(){
		
		if(Input.GetKeyDown(KeyCode.F1)){
			
			CreateSeScript.instanse.LoadSE("sys_yes");
			clickbuttontimer = 0.4f;
			QSaveQLoadScript.instanse.SaveGameData(0);
			Qloadsw = true;
		}
		if(Qloadsw && Input.GetKeyDown(KeyCode.F2)){
			
			CreateSeScript.instanse.LoadSE("sys_yes");
			clickbuttontimer = 0.4f;
			wait_select = false;
			AutoModeSwitch = false;
			QSaveQLoadScript.instanse.LoadPageLoad(0);
			
			blsw = true;
			// The reload reads these in Start: "from" LoadScene restores state, and "base"
			// LoadGame rebuilds the first backlog entry.
			PlayerPrefs.SetString("from", "LoadScene");
			PlayerPrefs.SetString("base", "LoadGame");
			acrossnow = true;
			stopscenario();
			FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
			lebelname = "GameMain";
		}
		if (Input.GetKeyDown(KeyCode.A)){
			if (!AutoModeSwitch){
				
				CreateSeScript.instanse.LoadSE("sys_yes");
				Debug.Log("Auto");
				AutoModeSwitch = true;
				clickbuttontimer = 0.4f;
				
				btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto_on);
				
			}else{
				AutoModeSwitch = false;
			}
		}
		// K starts a skip at once by loading the next line fully shown; K during a skip only
		// clears show_skip.
		if(Input.GetKeyDown(KeyCode.K)){
			if (!show_skip){
				didcolor = style[0].normal.textColor;
				show_next_text = false;
				waittime = 0;
				m_textPos = 0;
				show_name_window = false;
				backupmes = text;
				LoadScenarioScript.ShowTextNumPlus();
				text = LoadScenarioScript.GetShowText();
				text_length = LoadScenarioScript.GetShowTextLength();
				//あるところまでしか進まなくする処理	
				m_textPos = LoadScenarioScript.GetShowTextLength();
				CreateSeScript.instanse.LoadSE("sys_yes");
				Debug.Log("Skip");
				show_skip = true;
				
				clickbuttontimer = 0.4f;
				
				btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip_on);
				
				btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
				
			}else{
				show_skip = false;
			}
		}
		if (Input.GetKeyDown(KeyCode.C)){
			
			CreateSeScript.instanse.LoadSE("sys_yes");
			clickbuttontimer = 0.4f;
			btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config_on);
			QSaveQLoadScript.instanse.SaveBackLog();
			QSaveQLoadScript.instanse.SaveGameData(99);
			// The screenshot goes to thumbnail99.png, the file the shake effects later draw.
			Screenshotcap();
			acrossnow = true;
			stopscenario();
			FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
			lebelname = "GameConfig";
		}
		if (Input.GetKeyDown(KeyCode.S)){
			
			CreateSeScript.instanse.LoadSE("sys_yes");
			clickbuttontimer = 0.4f;
			QSaveQLoadScript.instanse.SaveGameData(99);
			QSaveQLoadScript.instanse.SaveBackLog();
			Screenshotcap();
			acrossnow = true;
			stopscenario();
			FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
			lebelname = "SaveScene";
			Resources.UnloadUnusedAssets();
		}
		if (Input.GetKeyDown(KeyCode.L)){
			
			CreateSeScript.instanse.LoadSE("sys_yes");
			clickbuttontimer = 0.4f;
			QSaveQLoadScript.instanse.SaveGameData(99);
			QSaveQLoadScript.instanse.SaveBackLog();
			Screenshotcap();
			acrossnow = true;
			stopscenario();
			FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
			lebelname = "LoadScene";
			Resources.UnloadUnusedAssets();
		}
	}
	
	/// <summary>
	/// Handles keyboard choices. Up and Down move CursorNum between 1 and the option count, with
	/// Down checking jumpstg[0] so it stops at the last option (Down from 2 needs "7" or more).
	/// From 0, either key selects option 1. Enter on option n jumps to jumpstg[2n-1] as a click
	/// would, and Enter with cursor 0 does nothing.
	/// </summary>
	void CursorControll(){
		
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			if (CursorNum == 0){
				CursorNum = 1;
			}else if (CursorNum == 2){
				CursorNum = 1;
			}else if (CursorNum == 3){
				CursorNum = 2;
			}else if (CursorNum == 4){
				CursorNum = 3;
			}else if (CursorNum == 5){
				CursorNum = 4;
			}
		}else if(Input.GetKeyDown(KeyCode.DownArrow)){
			if (CursorNum == 0){
				CursorNum = 1;
			}else if (CursorNum == 1){
				CursorNum = 2;
			}else if(CursorNum == 2 && jumpstg[0] == "7" || CursorNum == 2 && jumpstg[0] == "9" 
			         || CursorNum == 2 && jumpstg[0] == "11"){
				CursorNum = 3;
			}else if(CursorNum == 3 && jumpstg[0] == "9" || CursorNum == 3 && jumpstg[0] == "11"){
				CursorNum = 4;
			}else if(CursorNum == 4 && jumpstg[0] == "11"){
				CursorNum = 5;
			}
		}else if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			
			string jumpName = string.Empty;
			
			if (CursorNum == 1){
				// clickbutton keeps this Enter or click from also advancing text. CallClick then
				// loads the line the jump leads to.
				clickbutton = true;
				wait_select = false;
				stop_scenario = false;
				jumpName = jumpstg[1];
				
				LoadScenarioScript.SenarioJump(string.Empty + jumpName);
				CallClick();
			}else if (CursorNum == 2){
				
				clickbutton = true;
				wait_select = false;
				stop_scenario = false;
				jumpName = jumpstg[3];
				
				LoadScenarioScript.SenarioJump(string.Empty + jumpName);
				CallClick();
			}else if (CursorNum == 3){
				
				clickbutton = true;
				wait_select = false;
				stop_scenario = false;
				jumpName = jumpstg[5];
				
				LoadScenarioScript.SenarioJump(string.Empty + jumpName);
				CallClick();
			}else if (CursorNum == 4){
				
				clickbutton = true;
				wait_select = false;
				stop_scenario = false;
				jumpName = jumpstg[7];
				
				LoadScenarioScript.SenarioJump(string.Empty + jumpName);
				CallClick();
			}else if (CursorNum == 5){
				
				clickbutton = true;
				wait_select = false;
				stop_scenario = false;
				jumpName = jumpstg[9];
				
				LoadScenarioScript.SenarioJump(string.Empty + jumpName);
				CallClick();
			}
		}
	}
	
	/// <summary>
	/// Closes the end-game dialog. The 0.1 s lockout keeps Escape and the buttons inactive briefly.
	/// </summary>
	public void DiaReset(){
		DialogSwitch = false;
		clickbuttontimer = 0.1f;
	}
	
	public void Screenshotcap(){
		Application.CaptureScreenshot(Application.dataPath +"/../../GameMaterial/SaveData" +"/thumbnail99.png");
	}
	
	/// <summary>
	/// Runs at the end of OnGUI, once all controls are drawn, because GUI.tooltip then names the
	/// control under the pointer. On hover it resets hosw and a 0.3 s timer, then swaps button
	/// images or choice colours only where nowflg differs from didflg, playing sys_over once per
	/// new hover. With no tooltip it counts hosw up and, once the timer runs out, reverts every
	/// hovered item.
	/// </summary>
	void HoverChack (){
		
		hover = GUI.tooltip;
		
		if (hover != string.Empty){
			hosw = 0;
			timecount = 0.3f;
			// Hover is ignored while the window is hidden or a background change runs, though hosw
			// still resets.
			if (show_msg_window && Sprite2DBGImageScript.chenge_bg_prosses == 0){	
				
				if (hover == "1"){
					nowflg[1] = 1;
				}else{
					nowflg[1] = 0;
				}
				if (hover == "2"){
					nowflg[2] = 1;
				}else{
					nowflg[2] = 0;
				}
				if (hover == "3"){
					nowflg[3] = 1;
				}else{
					nowflg[3] = 0;
				}
				if (hover == "4"){
					nowflg[4] = 1;
				}else{
					nowflg[4] = 0;
				}
				if (hover == "5"){
					nowflg[5] = 1;
				}else{
					nowflg[5] = 0;
				}
				if (hover == "6"){
					nowflg[6] = 1;
				}else{
					nowflg[6] = 0;
				}
				if (hover == "7"){
					nowflg[7] = 1;
				}else{
					nowflg[7] = 0;
				}
				
				if (hover == "11"){
					nowflg[11] = 1;
				}else{
					nowflg[11] = 0;
				}
				if (hover == "12"){
					nowflg[12] = 1;
				}else{
					nowflg[12] = 0;
				}
				if (hover == "13"){
					nowflg[13] = 1;
				}else{
					nowflg[13] = 0;
				}
				if (hover == "14"){
					nowflg[14] = 1;
				}else{
					nowflg[14] = 0;
				}
				if (hover == "15"){
					nowflg[15] = 1;
				}else{
					nowflg[15] = 0;
				}
				
				
				
				// The auto and skip images stay as they are while those modes are on.
				if (nowflg[1] != didflg[1] && ! AutoModeSwitch){
					didflg[1] = nowflg[1];
					if (hover == "1"){
						btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
					}
				}
				if (nowflg[2] != didflg[2] && ! show_skip){
					didflg[2] = nowflg[2];
					if (hover == "2"){
						btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip);
					}
				}
				if (nowflg[3] != didflg[3]){
					didflg[3] = nowflg[3];
					if (hover == "3"){
						btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config);
					}
				}
				if (nowflg[4] != didflg[4]){
					didflg[4] = nowflg[4];
					if (hover == "4"){
						btn[3] = FileLoad.LoadTexture2D(@"sysimage", Sys_qsave_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[3] = FileLoad.LoadTexture2D(@"sysimage", Sys_qsave);
					}
				}
				if (nowflg[5] != didflg[5]){
					didflg[5] = nowflg[5];
					if (hover == "5"){
						btn[4] = FileLoad.LoadTexture2D(@"sysimage", Sys_qload_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[4] = FileLoad.LoadTexture2D(@"sysimage", Sys_qload);
					}
				}
				if (nowflg[6] != didflg[6]){
					didflg[6] = nowflg[6];
					if (hover == "6"){
						btn[5] = FileLoad.LoadTexture2D(@"sysimage", Sys_save_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[5] = FileLoad.LoadTexture2D(@"sysimage", Sys_save);
					}
				}
				if (nowflg[7] != didflg[7]){
					didflg[7] = nowflg[7];
					if (hover == "7"){
						btn[6] = FileLoad.LoadTexture2D(@"sysimage", Sys_load_on);
						CreateSeScript.instanse.LoadSE("sys_over");
					}else{
						btn[6] = FileLoad.LoadTexture2D(@"sysimage", Sys_load);
					}
				}
				if (nowflg[11] != didflg[11]){
					didflg[11] = nowflg[11];
					if (hover == "11"){
						// Hovering a choice drops the keyboard cursor, so only one option is
						// highlighted.
						ResetCursor ();
						selectstyle[0].normal.textColor = Color.cyan;
					}else{
						selectstyle[0].normal.textColor = Color.white;
					}
				}
				if (nowflg[12] != didflg[12]){
					didflg[12] = nowflg[12];
					if (hover == "12"){
						ResetCursor ();
						selectstyle[1].normal.textColor = Color.cyan;
					}else{
						selectstyle[1].normal.textColor = Color.white;
					}
				}
				if (nowflg[13] != didflg[13]){
					didflg[13] = nowflg[13];
					if (hover == "13"){
						ResetCursor ();
						selectstyle[2].normal.textColor = Color.cyan;
					}else{
						selectstyle[2].normal.textColor = Color.white;
					}
				}
				if (nowflg[14] != didflg[14]){
					didflg[14] = nowflg[14];
					if (hover == "14"){
						ResetCursor ();
						selectstyle[3].normal.textColor = Color.cyan;
					}else{
						selectstyle[3].normal.textColor = Color.white;
					}
				}
				if (nowflg[15] != didflg[15]){
					didflg[15] = nowflg[15];
					if (hover == "15"){
						ResetCursor ();
						selectstyle[4].normal.textColor = Color.cyan;
					}else{
						selectstyle[4].normal.textColor = Color.white;
					}
				}
			}
		}else{
			hosw++;
			timecount  -= Time.deltaTime;
			//ホバー解除
			if (timecount < 0){
				timecount = 1.0f;
				if (didflg[1] == 1 && !AutoModeSwitch){
					nowflg[1] = 0;didflg[1] = 0;
					btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
				}
				if (didflg[2] == 1 && !show_skip){
					nowflg[2] = 0;didflg[2] = 0;
					btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip);
				}
				if (didflg[3] == 1){
					nowflg[3] = 0;didflg[3] = 0;
					btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config);
				}
				if (didflg[4] == 1){
					nowflg[4] = 0;didflg[4] = 0;
					btn[3] = FileLoad.LoadTexture2D(@"sysimage", Sys_qsave);
				}
				if (didflg[5] == 1){
					nowflg[5] = 0;didflg[5] = 0;
					btn[4] = FileLoad.LoadTexture2D(@"sysimage", Sys_qload);
				}
				if (didflg[6] == 1){
					nowflg[6] = 0;didflg[6] = 0;
					btn[5] = FileLoad.LoadTexture2D(@"sysimage", Sys_save);
				}
				if (didflg[7] == 1){
					nowflg[7] = 0;didflg[7] = 0;
					btn[6] = FileLoad.LoadTexture2D(@"sysimage", Sys_load);
				}
				if (didflg[11] == 1){
					nowflg[11] = 0;didflg[11] = 0;
					selectstyle[0].normal.textColor = Color.white;
				}
				if (didflg[12] == 1){
					nowflg[12] = 0;didflg[12] = 0;
					selectstyle[1].normal.textColor = Color.white;
				}
				if (didflg[13] == 1){
					nowflg[13] = 0;didflg[13] = 0;
					selectstyle[2].normal.textColor = Color.white;
				}
				if (didflg[14] == 1){
					nowflg[14] = 0;didflg[14] = 0;
					selectstyle[3].normal.textColor = Color.white;
				}
				if (didflg[15] == 1){
					nowflg[15] = 0;didflg[15] = 0;
					selectstyle[4].normal.textColor = Color.white;
				}
			}
			// With no tooltip, a keyboard cursor paints its option cyan and the rest white on
			// every GUI event.
			if (CursorNum != 0){
				if (CursorNum == 1){
					selectstyle[0].normal.textColor = Color.cyan;
				}else{
					selectstyle[0].normal.textColor = Color.white;
				}
				if (CursorNum == 2){
					selectstyle[1].normal.textColor = Color.cyan;
				}else{
					selectstyle[1].normal.textColor = Color.white;
				}
				if (CursorNum == 3){
					selectstyle[2].normal.textColor = Color.cyan;
				}else{
					selectstyle[2].normal.textColor = Color.white;
				}
				if (CursorNum == 4){
					selectstyle[3].normal.textColor = Color.cyan;
				}else{
					selectstyle[3].normal.textColor = Color.white;
				}
				if (CursorNum == 5){
					selectstyle[4].normal.textColor = Color.cyan;
				}else{
					selectstyle[4].normal.textColor = Color.white;
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the hover sound, clears the keyboard cursor and whitens all five choice styles. The
	/// caller then colours the hovered one.
	/// </summary>
	void ResetCursor(){
		CreateSeScript.instanse.LoadSE("sys_over");
		CursorNum = 0;
		selectstyle[0].normal.textColor = Color.white;
		selectstyle[1].normal.textColor = Color.white;
		selectstyle[2].normal.textColor = Color.white;
		selectstyle[3].normal.textColor = Color.white;
		selectstyle[4].normal.textColor = Color.white;
	}

	/// <summary>
	/// A higher GUI.depth draws behind OnGUI of scripts with a lower depth. Within this method the
	/// draw order is windows and text, buttons, choices, calendar, black cover, then shakes, so
	/// later items cover earlier ones.
	/// </summary>
	void OnGUI () {
		GUI.depth = 2;

		if (show_msg_window && (Sprite2DBGImageScript.chenge_bg_prosses == 0)){
			GUI.DrawTexture(new Rect(pos[0].x, pos[0].y, t2d[0].width, t2d[0].height), t2d[0]);		
			// The text area is inset by msw_margin: 60 px from the left and 30 from the top, and
			// it is 130 narrower and 70 shorter than the window image.
			GUI.Label (new Rect(pos[0].x + msw_margin[0],pos[0].y + msw_margin[1],t2d[0].width - msw_margin[2],t2d[0].height - msw_margin[3]), show_message, style[0]); 
			
			//名前ログ表示
			if (show_name_window){
				// naw_margin holds zeros, so the name label covers the name image shifted by 45
				// and 22.
				GUI.DrawTexture(new Rect(pos[1].x+45, pos[1].y+22, t2d[1].width, t2d[1].height), t2d[1]);	
				GUI.Label (new Rect(pos[1].x+45 + naw_margin[0],pos[1].y+22 + naw_margin[1],t2d[1].width - naw_margin[2],t2d[1].height - naw_margin[2]), show_name, style[1]); 
			}
			if (line_num < 40){
				// The indicator takes the size of frame 0 and is drawn at 1150, 680 plus the
				// offsets.
				GUI.DrawTexture(new Rect(1150+winaspx, 680+winaspy, t_line[0].width, t_line[0].height), t_line[line_num]);	
			}			
			// Buttons are live only with no lockout and no dialog. Otherwise their images are
			// drawn without tooltips, so hover stops as well.
			if (clickbuttontimer == 0 && !DialogSwitch){
				// GUI.Button reports the mouse release over it, matched by GetMouseButtonUp.
				// clickbutton marks the click as taken so Update does not advance with it, and the
				// 1 s lockout disables every button meanwhile.
				if (GUI.Button(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), new GUIContent(btn[0], "1"), Buttonstyle )){
					clickbutton = true;
					if (Input.GetMouseButtonUp(0) && !AutoModeSwitch){
						
						CreateSeScript.instanse.LoadSE("sys_yes");
						Debug.Log("Auto");
						AutoModeSwitch = true;
						clickbutton = true;
						clickbuttontimer = 1.0f;
						
						btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto_on);
						
					}
				}
				if (GUI.Button(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), new GUIContent(btn[1], "2"), Buttonstyle)){	
					clickbutton = true;
					if (Input.GetMouseButtonUp(0)){
						
						CreateSeScript.instanse.LoadSE("sys_yes");
						Debug.Log("Skip");
						show_skip = true;
						clickbutton = true;
						clickbuttontimer = 1.0f;
						btn[1] = FileLoad.LoadTexture2D(@"sysimage", Sys_skip_on);
						
						btn[0] = FileLoad.LoadTexture2D(@"sysimage", Sys_auto);
						
					}
				}
				if (GUI.Button(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), new GUIContent(btn[2], "3"), Buttonstyle )){
					clickbutton = true;
					if (Input.GetMouseButtonUp(0)){
						
						CreateSeScript.instanse.LoadSE("sys_yes");
						clickbutton = true;
						clickbuttontimer = 1.0f;
						btn[2] = FileLoad.LoadTexture2D(@"sysimage", Sys_config_on);
						QSaveQLoadScript.instanse.SaveBackLog();
						QSaveQLoadScript.instanse.SaveGameData(99);
						Screenshotcap();
						acrossnow = true;
						stopscenario();
						FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
						lebelname = "GameConfig";
					}
				
				}
				// With TypeScene, the four save/load buttons are plain images with no click,
				// tooltip or hover.
				if (TypeScene){
					GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);	
					GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);	
					GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);	
					GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);	
				}else{	
					if (GUI.Button(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), new GUIContent(btn[3], "4"), Buttonstyle )){
						clickbutton = true;
						
						if (Input.GetMouseButtonUp(0)){
							
							CreateSeScript.instanse.LoadSE("sys_yes");
							clickbutton = true;
							clickbuttontimer = 1.0f;
							QSaveQLoadScript.instanse.SaveGameData(0);
							Qloadsw = true;
						}
					}
					if (GUI.Button(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), new GUIContent(btn[4], "5"),Buttonstyle )){	
						clickbutton = true;
						
						// Quick load also needs Qloadsw; the click counts as taken either way.
						if(Qloadsw && Input.GetMouseButtonUp(0)){
							
							CreateSeScript.instanse.LoadSE("sys_yes");
							clickbutton = true;
							clickbuttontimer = 1.0f;
							wait_select = false;
							AutoModeSwitch =false;
							
							QSaveQLoadScript.instanse.LoadPageLoad(0);
							
							blsw = true;
							PlayerPrefs.SetString("from", "LoadScene");
							PlayerPrefs.SetString("base", "LoadGame");
							acrossnow = true;
							stopscenario();
							FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
							lebelname = "GameMain";
						}
					}
					if (GUI.Button(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), new GUIContent(btn[5], "6"), Buttonstyle )){
						clickbutton = true;
						if (Input.GetMouseButtonUp(0)){
							
							CreateSeScript.instanse.LoadSE("sys_yes");
							clickbutton = true;
							clickbuttontimer = 1.0f;
							QSaveQLoadScript.instanse.SaveGameData(99);
							QSaveQLoadScript.instanse.SaveBackLog();
							Screenshotcap();
							acrossnow = true;
							stopscenario();
							FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
							lebelname = "SaveScene";
							Resources.UnloadUnusedAssets();
							
						}
					}
					if (GUI.Button(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), new GUIContent(btn[6], "7"), Buttonstyle )){
						clickbutton = true;
						if (Input.GetMouseButtonUp(0)){
							
							CreateSeScript.instanse.LoadSE("sys_yes");
							clickbutton = true;
							clickbuttontimer = 1.0f;
							QSaveQLoadScript.instanse.SaveGameData(99);
							QSaveQLoadScript.instanse.SaveBackLog();
							Screenshotcap();
							acrossnow = true;
							stopscenario();
							FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
							lebelname = "LoadScene";
							Resources.UnloadUnusedAssets();
						}
					}
				}
			}else{
				GUI.DrawTexture(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), btn[0]);	
				GUI.DrawTexture(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), btn[1]);	
				GUI.DrawTexture(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), btn[2]);	
				GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);	
				GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);	
				GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);	
				GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);	
			}
			
			//分岐選択肢	
			if (wait_select == true) {
				// Each option row is 30 px high and inset by its layout's margins, and it acts on
				// a left release. Its tooltip "11"–"15" drives the hover colour of
				// selectstyle[0]–[4]. A jumpstg[0] other than "5", "7", "9" or "11" draws the
				// window with no rows.
				string jumpName = string.Empty;
				GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);	
				// With two options, the rows sit 80 and 150 px below the window top.
				if(jumpstg[0] == "5"){
					if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[3], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[2],"11"), selectstyle[0]) && Input.GetMouseButtonUp(0)) { 
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[1];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[4], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[4],"12"), selectstyle[1]) && Input.GetMouseButtonUp(0)) { 
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[3];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
				}
				if(jumpstg[0] == "7"){
					if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y +sel_margin3[3], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[2],"11"), selectstyle[0]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[1];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y +sel_margin3[4], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[4],"12"), selectstyle[1]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[3];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y +sel_margin3[5], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[6],"13"), selectstyle[2]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[5];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
				}
				if(jumpstg[0] == "9"){
					if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[3], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[2],"11"), selectstyle[0]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[1];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[4], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[4],"12"), selectstyle[1]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[3];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y +sel_margin4[5], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[6],"13"), selectstyle[2]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[5];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();

					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[6], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[8],"14"), selectstyle[3]) && Input.GetMouseButtonUp(0)) { 

						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[7];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
				}
				if(jumpstg[0] == "11"){
					if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[3], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[2],"11"), selectstyle[0]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[1];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[4], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[4],"12"), selectstyle[1]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[3];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[5], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[6],"13"), selectstyle[2]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[5];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[6], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[8],"14"), selectstyle[3]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[7];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
					if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[7], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[10],"15"), selectstyle[4]) && Input.GetMouseButtonUp(0)) { 
						
						clickbutton = true;
						Debug.Log("Clicked the button with text");
						wait_select = false;
						stop_scenario = false;
						jumpName = jumpstg[9];
						
						LoadScenarioScript.SenarioJump(string.Empty + jumpName);
						CallClick();
					}
				}
			}
		}
		// Calendar: day panel, month, the date's two digits and the weekday.
		if (Calenderf > 0){
			GUI.DrawTexture(new Rect(CalenderPosx + winaspx, 20 + winaspy, c2d[0].width, c2d[0].height), c2d[0]);
			GUI.DrawTexture(new Rect(CalenderPosx + 20 + winaspx, 40 + winaspy, c2d[1].width, c2d[1].height), c2d[1]);
			GUI.DrawTexture(new Rect(CalenderPosx + 70 + winaspx, 40 + winaspy, c2d[2].width, c2d[2].height), c2d[2]);
			GUI.DrawTexture(new Rect(CalenderPosx + 100 + winaspx, 40 + winaspy, c2d[3].width, c2d[3].height), c2d[3]);
			GUI.DrawTexture(new Rect(CalenderPosx + 130 + winaspx, 80 + winaspy, c2d[4].width, c2d[4].height), c2d[4]);
		}
		if(blsw){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgblack);
		}
		
		// Each shake effect draws the saved screenshot over black at a moving x offset, and
		// removes the black when its timer ends. No shake runs during skip. OnGUI runs once per GUI
		// event, so timers and steps move on the repaint event alone, once a frame.
		if (! show_skip && Event.current.type == EventType.Repaint){
			
			//揺れ処理
			if (qtimer != 0){
				// The quake draws the screenshot from the fourth repaint on, starting at x -4 and
				// moving 2 px per repaint, turning every 10 repaints. Before that, the empty
				// placeholder is drawn.
				qtimer -= Time.deltaTime;
				if (qcnt == 3){
					blsw = true;
					qpos.x = -4;
					qed = FileLoad.LoadTexture2D(@"SaveData", "thumbnail99");
				}
				qcnt++;
				if (qcnt % 20 < 10){
					qpos.x +=  2;
				}else{
					qpos.x -=  2;
				}
				GUI.DrawTexture(new Rect(winaspx + qpos.x, winaspy + qpos.y, qed.width, qed.height), qed);
				if (qtimer < 0){
					qtimer = 0;
					blsw = false;
				}
			}
			if (shktimer != 0){
				// The shock starts on the third repaint at x -4, moves 10 px per repaint and turns
				// every 3.
				shktimer -= Time.deltaTime;
				if (shkcount == 2){
					blsw = true;
					shkpos.x = -4;
					shk = FileLoad.LoadTexture2D(@"SaveData", "thumbnail99");
				}
				shkcount++;
				if (shkcount % 6 < 3){
					shkpos.x +=  10;
				}else{
					shkpos.x -=  10;
				}
				GUI.DrawTexture(new Rect(winaspx + shkpos.x, winaspy + shkpos.y, shk.width, shk.height), shk);
				if (shktimer < 0){
					shktimer = 0;
					blsw = false;
				}
			}
			if (imptimer != 0){
				// The impact starts on the eleventh repaint. Every 3 repaints the offset switches
				// between +60 and -60 times the seconds left, so it shrinks to nothing; with 0.5 s
				// left it is ±30 px.
				imptimer -= Time.deltaTime;
				if (impcount == 10){
					blsw = true;
					imppos.x = -60;
					imp = FileLoad.LoadTexture2D(@"SaveData", "thumbnail99");
				}
				impcount++;
				if (impcount % 6 < 3){
					imppos.x = 60 *imptimer;
					
				}else{
					imppos.x  = -60*imptimer;
				}
				GUI.DrawTexture(new Rect(winaspx + imppos.x, winaspy + imppos.y, imp.width, imp.height), imp);
				if (imptimer < 0){
					imptimer = 0;
					blsw = false;
				}
			}
		}
		// Must come after every control so GUI.tooltip reflects this pass.
		HoverChack ();
	}
	
	#region 別スクリプトからの関数群
	/// <summary>
	/// Starts the fade to black. It is 3 s while Enter is held, 2 s otherwise, and 0.1 s during
	/// skip; at its end the black cover (blsw) stays on until BKout. Nothing happens during a oneshot.
	/// </summary>
	public void BKon(){
		if (!oneshot1){
			if (!show_skip){
				if (Input.GetKey(KeyCode.Return) || Input.GetKey (KeyCode.KeypadEnter)){
					FadeInOutScript.StartAlphaFade(Color.black, false, 3.0f, 0.1f, () => blsw = true);
				}else{
					FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.1f, () => blsw = true);
				}
			}else{
				FadeInOutScript.StartAlphaFade(Color.black, false, 0.1f, 0.1f, () => blsw = true);
			}
		}
	}

	/// <summary>
	/// Drops the cover unless a oneshot runs.
	/// </summary>
	public void BKout(){
		if (!oneshot1){
			blsw = false;
		}
	}

	public void SelectWindow(int num,string select1,string jump1,string select2,string jump2){
		
		//選択肢用Window未使用//
		selectstyle[0].fontSize = 26;
		selectstyle[0].richText = true;
		selectstyle[0].wordWrap = true;
		selectstyle[0].alignment = TextAnchor.UpperLeft;
		selectstyle[0].normal.textColor = Color.black;
	}

	/// <summary>
	/// Shows the name window with the given name. With MessegeColor on, the name turns white, then
	/// takes the colour of a matching CharaName entry, which is also applied to the message text.
	/// Without a match, the entry named その他 is used, and with duplicates the last match wins. With
	/// MessegeColor off, both colours stay as they are.
	/// </summary>
	public void ShowName(string name){
		show_name_window = true;
		show_name = name;
		
		bool change_namecolor = false;
		if (QSaveQLoadScript.instanse.MessegeColor){
		style[1].normal.textColor = Color.white;
		for (int i=0;i<CharaName.Length;i++){
			if (name == CharaName[i]){
				style[0].normal.textColor = NameColor[i];
				style[1].normal.textColor = NameColor[i];
				change_namecolor = true;
			}
		}
		if (! change_namecolor){
			for (int i=0;i<CharaName.Length;i++){
				if ("その他" == CharaName[i]){
					style[0].normal.textColor = NameColor[i];
					style[1].normal.textColor = NameColor[i];
					change_namecolor = true;
				}
			}
		}
		}
	}
	
	/// <summary>
	/// "1" picks the alternate window images, and the windows are laid out again for their sizes.
	/// </summary>
	public void ChangeWindow(string sw){
		if (sw == "1"){
			mes_window = "mes_window_1";
			name_window = "name_window_1";
		}else{
			mes_window = "mes_window";
			name_window = "name_window";
		}
		
		t2d[0] = FileLoad.LoadTexture2D(@"sysimage", mes_window);
		t2d[1] = FileLoad.LoadTexture2D(@"sysimage", name_window);
		SetPos();
	}
	
	/// <summary>
	/// Toggles the three window sprite objects together; OnGUI's drawing follows show_msg_window
	/// instead.
	/// </summary>
	public void ChengeActive(bool sw){
		sr[0].gameObject.SetActive(sw);
		sr[1].gameObject.SetActive(sw);
		sr[2].gameObject.SetActive(sw);
	}
	
	/// <summary>
	/// Hides the calendar at once.
	/// </summary>
	public void resetCalennum(){
		if (Calenderf != 0){
			Calenderf = 0;
		}
	}
	
	/// <summary>
	/// Puts a given string in the window at once, with "[r]" becoming a line break. It marks the
	/// line complete and clears any wait, choice, stop or skip. text and the scenario position are
	/// untouched, so the next advance loads the line after the current one.
	/// </summary>
	public void LoadScenario(string wind){
		if (wind.IndexOf("[r]") != -1){
			wind = wind.Replace("[r]","\n");
		}
		show_message = wind;
		waittime = 0;
		show_msg_window = true;
		show_next_text = true;
		wait_select = false;
		stop_scenario = false;
		show_skip = false;
	}
	
	/// <summary>
	/// Update then hides both windows until the next click or Enter.
	/// </summary>
	public void TutoWaitsw(){
			TutoWait = true;
	}

	/// <summary>
	/// Called before scene changes. The line counts as complete and the click as taken, and
	/// stop_scenario (not set during a oneshot) blocks input handling in Update until LoadScenario
	/// or a choice clears it.
	/// </summary>
	public void stopscenario(){
		show_next_text = true;
		clickbutton = true;
		if (!oneshot1){
			stop_scenario = true;
		}
	}
	
	/// <summary>
	/// The cover stays until BKout or the end of a shake effect clears it.
	/// </summary>
	public void callbk(){
		blsw = true;
	}
	
	/// <summary>
	/// Opens a choice. The cursor resets, typing stops and the current click is marked taken so it
	/// cannot pick an option. The colour saved in didcolor at the last advance returns for the
	/// backupmes line shown under the choice. The array is kept by reference, and fresh styles
	/// clear any hover colour.
	/// </summary>
	public void Callselectdialog(string[] arrey){
		
		CursorNum = 0;
		show_next_text = true;
		clickbutton = true;
		wait_select = true;
		style[0].normal.textColor = didcolor;
		jumpstg = arrey;
		
		for (int i=0;i<10;i++){
			selectstyle[i] = new GUIStyle();
			selectstyle[i].fontSize = 22;
			selectstyle[i].richText = true;
			selectstyle[i].wordWrap = true;
			selectstyle[i].alignment = TextAnchor.UpperCenter;
			selectstyle[i].normal.textColor = Color.white;
		}
	}
	
	/// <summary>
	/// Fetches the current line without stepping ahead, so after SenarioJump the line it points at
	/// types from the start.
	/// </summary>
	public void CallClick(){
		show_next_text = false;
		m_textPos = 0;
		backupmes = text;
		text = LoadScenarioScript.GetShowText();
		text_length = LoadScenarioScript.GetShowTextLength();
	}
	
	//強制待ち時間、ワードウェイトがない
	public void WaitTime(string t){
		// Converts milliseconds given as text to seconds: "1500" gives 1.5 s. float.Parse uses the
		// current culture and throws on a non-number. clickbutton keeps a left click from cutting
		// the wait until the mouse is released.
		waittime = float.Parse(t)/1000;
		clickbutton = true;
	}
	
	/// <summary>
	/// Builds the calendar from the scenario day and a week value: num = week + 3, and the date is
	/// caldate[day] + num (one less on day 17). The month comes from ranges of day, and a date past
	/// the month's length rolls into the next month. Day 4 with week "3" gives num 6 and month 4;
	/// 25 + 6 = 31 &gt; 30, so month 5, date 1, with the k_d-sun image. Day must stay below 60.
	/// </summary>
	public void CalendarPv (string week){
		int num = int.Parse(week) + 3;//いつもの「曜日」a+3<7のとき10日出始まり

		int month = 0;

		int[] caldate = new int[60];

		int day=LoadScenarioScript.ReturnDay();

		c2d[0] = FileLoad.LoadTexture2D(@"sysimage", "k_day");
		// On day 17 the weekday images shift one back (num 4 gives thu), in step with the one-day
		// date shift below. A num outside 4–6 keeps the previous weekday image.
		if(day == 17){
			if (num == 4){
				c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-thu");
			}else if (num == 5){
				c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-fri");
			}else if (num == 6){
				c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-sat");
			}
		}else if (num == 4){
			c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-fri");
		}else if (num == 5){
			c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-sat");
		}else if (num == 6){
			c2d[4] = FileLoad.LoadTexture2D(@"sysimage", "k_d-sun");
		}
		
		//月
		if (day <= 4){
			month = 4;
		}else if (day <= 9){
			month = 5;
		}else if (day <= 13){
			month = 6;
		}else if (day <= 17){
			month = 7;
		}else if (day <= 22){
			month = 8;
		}else if (day <= 26){
			month = 9;
		}else if (day <= 31){
			month = 10;
		}else if (day <= 35){
			month = 11;
		}else if (day <= 39){
			month = 12;
		}else if (day <= 44){
			month = 1;
		}else if (day <= 48){
			month = 2;
		}else{
			month = 3;
		}
		
		caldate[0] = 0;
		caldate[1] = 4;
		caldate[2] = 11;
		caldate[3] = 18;
		caldate[4] = 25;
		caldate[5] = 2;
		caldate[6] = 9;
		caldate[7] = 16;
		caldate[8] = 23;
		caldate[9] = 30;
		caldate[10] = 6;
		caldate[11] = 13;
		caldate[12] = 20;
		caldate[13] = 27;
		caldate[14] = 4;
		caldate[15] = 11;
		caldate[16] = 18;
		caldate[17] = 25;
		caldate[18] = 1;
		caldate[19] = 8;
		caldate[20] = 15;
		caldate[21] = 22;
		caldate[22] = 29;
		caldate[23] = 5;
		caldate[24] = 12;
		caldate[25] = 19;
		caldate[26] = 26;
		caldate[27] = 3;
		caldate[28] = 10;
		caldate[29] = 17;
		caldate[30] = 24;
		caldate[31] = 31;
		caldate[32] = 7;
		caldate[33] = 14;
		caldate[34] = 21;
		caldate[35] = 28;
		caldate[36] = 5;
		caldate[37] = 12;
		caldate[38] = 19;
		caldate[39] = 26;
		caldate[40] = 2;
		caldate[41] = 9;
		caldate[42] = 16;
		caldate[43] = 23;
		caldate[44] = 30;
		caldate[45] = 6;
		caldate[46] = 13;
		caldate[47] = 20;
		caldate[48] = 27;
		caldate[49] = 6;
		caldate[50] = 13;
		caldate[51] = 20;
		

		// 週の先頭日
		int senga = caldate[day];
		
		// 計算式を立てて
		int tuitati = senga + num;
		
		if (day == 17){
			tuitati = tuitati - 1;
		}
		
		//三十日のつき
		if (month == 4 || month == 6 || month == 9 || month == 11){
			if (tuitati > 30){
				month++;
				tuitati = tuitati - 30;
			}
			//三十一日のつき
		}else if (month == 5 || month == 7 || month == 8 || month == 10 || month == 1){
			if (tuitati > 31){
				month ++;
				tuitati = tuitati - 31;
			}
		}else if (month == 12){
			if (tuitati > 31){
				month = 1;
				tuitati = tuitati - 31;
			}
		}else if (month == 2){
			if (tuitati > 28){
				month = 3;
				tuitati = tuitati - 28;
			}
		}
		
		
		
		c2d[1] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + month);
		// A tens digit of 0 draws an empty texture, so dates 1–9 show one digit. Digit images
		// share the k_m- prefix with the month images: day 5 with week "1" gives month 5 and date
		// 6, drawn with the image k_m-6.
		if ((tuitati/10) == 0){
			c2d[2] = new Texture2D(0,0);
		}else if ((tuitati/10) == 1){
			c2d[2] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 1);
		}else if ((tuitati/10) == 2){
			c2d[2] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 2);
		}else if ((tuitati/10) == 3){
			c2d[2] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 3);
		}
		if ((tuitati%10) == 0){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 0);
		}else if ((tuitati%10) == 1){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 1);
		}else if ((tuitati%10) == 2){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 2);
		}else if ((tuitati%10) == 3){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 3);
		}else if ((tuitati%10) == 4){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 4);
		}else if ((tuitati%10) == 5){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 5);
		}else if ((tuitati%10) == 6){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 6);
		}else if ((tuitati%10) == 7){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 7);
		}else if ((tuitati%10) == 8){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 8);
		}else if ((tuitati%10) == 9){
			c2d[3] = FileLoad.LoadTexture2D(@"sysimage", "k_m-" + 9);
		}
		
		// OnGUI shows the calendar for Calenderf milliseconds, sliding in from CalenderPosx.
		Calenderf = 2000;
		
		CalenderPosx = -1000;
	}
	
	/// <summary>
	/// Shows the last built calendar again for 2.5 s, sliding in from the left.
	/// </summary>
	public void MonthWeekMove (){
		Calenderf = 2500;
		CalenderPosx = -1000;
	}
	
	/// <summary>
	/// Takes milliseconds and restarts the effect; it is ignored during skip. Shock and impact
	/// below work the same way.
	/// </summary>
	public void QuakeEffect(float qtime){
		if (!show_skip){
			qcnt = 0;
			qtimer = qtime/1000;
		}
	}
	
	public void ShockEffect(float shktime){
		if (!show_skip){
			shkcount = 0;
			shktimer = shktime/1000;
		}
	}
	
	public void ImpactEffect(float imptime){
		if (!show_skip){
			impcount = 0;
			imptimer = imptime/1000;
		}
	}
	
	public void ResetTColor(){
		style[0].normal.textColor = Color.white;
	}
	#endregion
	
	#region システム読み込み
	/// <summary>
	/// Reads GameMaterial/system/gamewindow as UTF-8, one entry per non-empty line, each split on
	/// spaces and '=' into a key and values. mes_win and name_win take one image name. auto, skip,
	/// config, q_save, q_load, save and load take the plain, _on and N names, in that order.
	/// Unknown keys are ignored, the last of duplicate keys wins, and only FileNotFoundException is
	/// caught.
	/// </summary>
	void systemRead(){
		try {
			// FileInfoオブジェクトを作成
			System.IO.FileInfo fi = new System.IO.FileInfo (Application.dataPath + "/../../GameMaterial/system" +"/gamewindow");
			
			// FileInfo.OpenReadメソッドでStreamReaderオブジェクトを取得し、
			// ファイルを最後まで読み込む
			using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead (), System.Text.Encoding.UTF8)){
				system = sr.ReadToEnd().Split (new char[] {'\r','\n'},System.StringSplitOptions.RemoveEmptyEntries);
			}
		} catch (System.IO.FileNotFoundException){
			Debug.Log("ファイルが見つかりません。");
		}
		
		string[] temporary;
		char[] charchu = {' ','='};
		for (int j=0;j<system.Length;j++){
			temporary = system[j].Split (charchu,System.StringSplitOptions.RemoveEmptyEntries);
			if (temporary[0] == "mes_win"){
				mes_window = temporary[1];
			}else if (temporary[0] == "name_win"){
				name_window = temporary[1];
			}else if (temporary[0] == "auto"){
				Sys_auto = temporary[1];
				Sys_auto_on = temporary[2];
				Sys_autoN = temporary[3];
			}else if (temporary[0] == "skip"){
				Sys_skip = temporary[1];
				Sys_skip_on = temporary[2];
				Sys_skipN = temporary[3];
			}else if (temporary[0] == "config"){
				Sys_config = temporary[1];
				Sys_config_on = temporary[2];
				Sys_configN = temporary[3];
				
			}else if (temporary[0] == "q_save"){
				Sys_qsave = temporary[1];
				Sys_qsave_on = temporary[2];
				Sys_qsaveN = temporary[3];
			}else if (temporary[0] == "q_load"){
				Sys_qload = temporary[1];
				Sys_qload_on = temporary[2];
				Sys_qloadN = temporary[3];
				
			}else if (temporary[0] == "save"){
				Sys_save = temporary[1];
				Sys_save_on = temporary[2];
				Sys_saveN = temporary[3];
			}else if (temporary[0] == "load"){
				Sys_load = temporary[1];
				Sys_load_on = temporary[2];
				Sys_loadN = temporary[3];
			}
		}
	}
	#endregion
}
