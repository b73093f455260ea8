/*
 * Runs one shared yes/no dialog for quitting, going back to the title, saving, loading and leaving
 * a scene. When no dialog is open, it also sends Escape and right clicks to whichever menu screen
 * is current. A Log method picks the dialog image and type and shows it. OnGUI turns a Yes or No
 * click into typenum, and Update waits on countnum before calling selectDo, which runs the action
 * for that type and hides the dialog. HoverChack swaps the button images on hover by reading GUI
 * tooltips.
 */
using UnityEngine;
using MyClasses;


public class InformationScript : MonoBehaviour
{
	public string DaialogType = string.Empty;
	/// <summary>
	/// Assigned in Start, not Awake, so callers should reach it only after Start has run.
	/// </summary>
	public static InformationScript instanse;	
	private int size = 4; 
	private int typenum;
	private float countnum;
	/// <summary>
	/// Set by LogBaclTitle and read only when No is chosen on a BaclTitle dialog, to pick which
	/// menu gets InfoReset.
	/// </summary>
	private string from = string.Empty;
	private string lebelname = string.Empty; 				//遷移先の名前
	private float acrosstimer = 0.1f;	//遷移間隔

	//ウィンドウ位置
	private Vector2[] pos;					
	//テクスチャー
	private Texture2D[] t2d;
	
	//非表示
	public bool showDaialog;
	//GUIボタン用
	private GUIStyle Buttonstyle = new GUIStyle();
	//LogchackClass用
	private bool old_flg;
	//フラグ用
	private int[] nowflg = new int[5]; 
	private int[] didflg = new int[5];
	
	//カウント時間
	private	float timecount;
	//フォーカス元
	private string GameFrom;
	//遷移チェック用
	private bool acrossnow;

	private float winaspx;
	private float winaspy;

	
	
	
	
	void Awake(){
		
		//全画面サイズのWindowサイズ補正処理
		if(Screen.fullScreen){
			
			// On a 2560x1080 screen, 720*2560/1080 ≈ 1706.7, so winaspx ≈ 213.3 and the 1280-wide
			// layout is centred.
			if(Screen.currentResolution.height  * 16 > Screen.currentResolution.width * 9 ){
				
			float fix_w = 1280 * Screen.currentResolution.height;
			float fix_h = fix_w / Screen.currentResolution.width;
			winaspy = (fix_h-720)/2;
				
			}else{
				
			float fix_h = 720 * Screen.currentResolution.width;
		    float fix_w = fix_h / Screen.currentResolution.height;
			winaspx = (fix_w-1280)/2;
				
			}
					
		}
		
	}
	
	void Start()
	{
		instanse = this;
		
		// Four slots, but only 0 (dialog body), 1 (Yes) and 2 (No) are filled and placed; slot 3
		// keeps its empty placeholder.
		t2d = new Texture2D[size];
		pos = new Vector2[size];
		for(int i = 0;i<size;i++){//バッファサイズ分回す
			t2d[i] = new Texture2D(0, 0);
		}
		
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog0"); 
		t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes"); 
		t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no"); 
		
		// Centres the dialog on the 1280x720 layout. Yes sits 30 px and No 175 px right of the
		// dialog's left edge, both 96 px below its top. Only these three positions get the
		// fullscreen offset.
		pos[0] = new Vector2(640-t2d[0].width/2, 360-t2d[0].height/2);
		pos[1] = new Vector2(pos[0].x+30 , pos[0].y+96);
		pos[2] = new Vector2(pos[0].x+175 , pos[0].y+96);
		//全画面のウィンドウ補正位置
		for(int i = 0;i<3;i++){
			pos[i].x = pos[i].x+winaspx;
			pos[i].y = pos[i].y+winaspy;
		}
	}

	void OnApplicationQuit() {
		
	}	
	
	public void LogEndGameMain()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog0");
		showDaialog = true;
		DaialogType = "EndGameMain";
	}	
	
	public void LogEndGame()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog0");
		showDaialog = true;
		DaialogType = "EndGame";
	}
	
	public void LogBaclTitle(string afrom)
	{
		from = afrom;
		Debug.Log("callback");
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog1");
		showDaialog = true;
		DaialogType = "BaclTitle";		
	}	
	
	public void LogDoSave()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog2");
		showDaialog = true;
		DaialogType = "DoSave";		
	}		

	
	public void LogDoLoad()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog3");
		showDaialog = true;
		DaialogType = "DoLoad";		
	}
	
	public void LogBackScene()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog4");
		showDaialog = true;
		DaialogType = "BackScene";		
	}	
	
	public bool callalog(){
		return showDaialog;
	}
	
	
	void Update()
	{
		
		// Plays the dialog sound once, on the frame showDaialog turns true, not on every frame it
		// stays true.
		if(old_flg != showDaialog){
			old_flg = showDaialog;
			if(showDaialog){
			//SE再生	
			CreateSeScript.instanse.LoadSE("sys_dialog");
			}					
		}

		
		// Only the frame the right button goes down counts, as Escape's GetKeyDown, so a held
		// right click backs out once.
		if(Input.GetMouseButtonDown(1)){
			
			// The saved "from" value picks which menu handles the back action. GameTitle and any
			// unmatched value do nothing, and nothing happens while a dialog is open.
			GameFrom = PlayerPrefs.GetString("from");
			
			if(showDaialog == false){
				
				if(GameFrom == "GameTitle"){
				}
				if(GameFrom == "SaveScene"){
					SaveScript.instanse.PushEsc();
				}
				if(GameFrom == "LoadScene"){
					LoadScript.instanse.PushEsc();
				}
				if(GameFrom == "CGMode"){
					CGModeScript.instanse.PushRigth();			
				}
				if(GameFrom == "SceneMode"){
					SceneModeScript.instanse.PushEsc();			
				}
				if(GameFrom == "SoundMode"){
					SoundModeScript.instanse.PushEsc();			
				}
				
			}
			
		
		}
				
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("plesskey "+showDaialog+" dai ="+DaialogType);
			//フォーカスしているシーンを確認
			GameFrom = PlayerPrefs.GetString("from");
			if(showDaialog == false){
				
				if(GameFrom == "GameTitle"){
				}
				if(GameFrom == "SaveScene"){
					SaveScript.instanse.PushEsc();
				}
				if(GameFrom == "LoadScene"){
					LoadScript.instanse.PushEsc();
				}
				if(GameFrom == "CGMode"){
					CGModeScript.instanse.PushEsc();			
				}
				if(GameFrom == "SceneMode"){
					SceneModeScript.instanse.PushEsc();			
				}
				if(GameFrom == "SoundMode"){
					SoundModeScript.instanse.PushEsc();			
				}
				
			}else{
				
				// With a dialog open, Escape closes only the EndGameMain one; the other types
				// ignore it.
				if(DaialogType == "EndGameMain"){
					showDaialog = false;
					//ダイアログ無効化フック
					CreateMessageWindowGUIScript.instanse.DiaReset();
				}

			}

		}
		
		// A click sets countnum to 1.0, so selectDo runs on the next Update. A Yes on EndGame or
		// EndGameMain sets 0.7 instead, which delays selectDo until about 0.3 s of frame time has
		// passed. typenum stays non-zero until then, which keeps the buttons from taking a second
		// click.
		if(typenum != 0 ){
		if(countnum < 1.0f){
		countnum = countnum + Time.deltaTime;
		}else{
		countnum =0;
		selectDo();			//ボタン
		showDaialog = false;
		typenum = 0;
		}
		}
		
		if(acrossnow){
			acrosstimer -=Time.deltaTime;
			// The first load comes 0.1 s after the fade starts. Resetting acrosstimer to 1 spaces
			// any further load calls at least a second apart while acrossnow stays true.
			if(acrosstimer < 0 && lebelname != string.Empty ){
					Application.LoadLevel(lebelname);
					acrosstimer = 1;
			}
		}
	}
  
  	private void selectDo()
	{
		
		// On Yes, this quits, or starts a fade and a delayed load of GameTitle or SceneMode, or
		// hands the save or load to its menu. On No, it tells the calling screen to reset its
		// dialog state through InfoReset or DiaReset.
		if(typenum == 1){
		
		if(DaialogType == "EndGame" || DaialogType == "EndGameMain"){
		Application.Quit(); 			
		}else if(DaialogType == "BaclTitle"){
		FadeInOutScript.StartAlphaFade(Color.black,false, 2.0f, 0.0f); 
		lebelname = "GameTitle";
		acrossnow = true;
		}else if(DaialogType == "DoSave"){
		SaveScript.instanse.InfoDoSave();
		}else if(DaialogType == "DoLoad"){
		LoadScript.instanse.InfoDoLoad();
		}else if(DaialogType == "BackScene"){
		FadeInOutScript.StartAlphaFade(Color.black,false, 2.0f, 0.0f); 
		lebelname = "SceneMode";
		acrossnow = true;
		}

			
		}else if(typenum == 2){

		if(DaialogType == "EndGame"){
		TitleScript.instanse.InfoReset();
		}else if(DaialogType == "EndGameMain"){
		// ダイアログ無効化フック
		CreateMessageWindowGUIScript.instanse.DiaReset();
		}else if(DaialogType == "BaclTitle"){
				// Only "config", "save" and "load" are handled; any other from value leaves every
				// screen untouched.
				if(from == "config"){
				ConfigScript.instanse.InfoReset();
				}else if(from == "save"){
				SaveScript.instanse.InfoReset();
				}else if(from == "load"){
				LoadScript.instanse.InfoReset();
				}
		}else if(DaialogType == "DoSave"){
		SaveScript.instanse.InfoReset();
		}else if(DaialogType == "DoLoad"){
		LoadScript.instanse.InfoReset();
		}else if(DaialogType == "BackScene"){
		SceneModeScript.instanse.InfoReset();
		}
		
		}
		
		// Restores both buttons to their plain images, undoing the hover or pressed look before
		// the dialog next opens.
		t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes"); 
		t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no"); 

	}
	
  
	void OnGUI()
	{
		GUI.depth = 0;
		if(showDaialog == true){
			GUI.DrawTexture(new Rect(pos[0].x,pos[0].y,t2d[0].width,t2d[0].height), t2d[0]);
			
			if(typenum == 0){

			// A button counts only when GUI.Button fires and the left button is released in the
			// same event, and only while typenum is 0, so one dialog takes one answer. HoverChack
			// uses the tooltip "1" or "2" to tell which button the mouse is over.
			if (GUI.Button(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height),new GUIContent(t2d[1],"1"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
		    typenum = 1;
			countnum = 1.0f;
			CreateSeScript.instanse.LoadSE("sys_yes");
			if(DaialogType == "EndGame" || DaialogType == "EndGameMain"){
			CreateSeScript.instanse.LoadSE("sys_yes");
			countnum = 0.7f;
			}else if(DaialogType == "BaclTitle"){
			CreateSeScript.instanse.LoadSE("sys_yes");
			}else if(DaialogType == "DoSave"){
			CreateSeScript.instanse.LoadSE("sys_start");
			}else if(DaialogType == "DoLoad"){
			CreateSeScript.instanse.LoadSE("sys_start");
			}else if(DaialogType == "BackScene"){
			CreateSeScript.instanse.LoadSE("sys_yes");
			}
            }			
			
			
			if (GUI.Button(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height),new GUIContent(t2d[2],"2"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
		    typenum = 2;
			countnum = 1.0f;
			CreateSeScript.instanse.LoadSE("sys_no");
			// Keeps No in its pressed look until selectDo restores it.
			t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no_on"); 
            }
			
			
			}else{
				
			// After a choice, the buttons are drawn as plain images, so they can't be clicked
			// during the countdown.
			GUI.DrawTexture(new Rect(pos[1].x,pos[1].y,t2d[1].width,t2d[1].height), t2d[1]);
			GUI.DrawTexture(new Rect(pos[2].x,pos[2].y,t2d[2].width,t2d[2].height), t2d[2]);
				
			}

		}
		HoverChack();	
	}
	
	private void HoverChack()
	{
		
		// GUI.tooltip holds the tooltip of the control under the mouse, here "1" or "2", and is
		// empty when neither is hovered.
		string tootip = GUI.tooltip;
		if(tootip != string.Empty){
			//フラグチェック
			//タイマーを更新
			timecount = 0.3f;
			
			if(tootip == "1"){
				nowflg[1] = 1;
			}else{
				nowflg[1] = 0;
			}	
			if(tootip == "2"){
				nowflg[2] = 1;
			}else{
				nowflg[2] = 0;
			}

		
		// The hover sound plays only when a button's highlight state changes, not on every event
		// while the mouse rests on it.
		int seflg = 0;			
		if(nowflg[1] != didflg[1]){
			seflg  =1;
			didflg[1] = nowflg[1];
			if(tootip == "1"){
			t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes_on"); 
			}else{
			t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes"); 
			}
		}

		if(nowflg[2] != didflg[2]){
			seflg  =1;
			didflg[2] = nowflg[2];
			if(tootip == "2"){
			t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no_on"); 
			}else{
			t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no"); 
			}
		}		
		
			if( seflg  == 1){
			//SE再生	
			CreateSeScript.instanse.LoadSE("sys_over");
			}
		}else{
			//CUIが居ない時
			
			timecount -= Time.deltaTime;
			// Once the mouse has been off both buttons for 0.3 s of counted time, the highlights
			// are cleared, except on the button whose choice is pending, and the timer restarts at
			// 1. OnGUI runs once per GUI event, so this countdown can advance more than once per
			// frame.
			if(timecount < 0){
				timecount = 1;
				if(didflg[1] == 1 && typenum != 1){
						//タイマー再生用
						nowflg[1] = 0;
						didflg[1] = 0;
						t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes"); 
				}
				
				if(didflg[2] == 1 && typenum != 2){
						//タイマー再生用
						nowflg[2] = 0;
						didflg[2] = 0;
						t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no"); 
				}				
							
			}
		}
		
	}
	
	
	
}
