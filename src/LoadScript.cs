/*
 * Runs a save-slot load screen in Unity's immediate-mode GUI. Start reads a layout file that names
 * every image, loads those PNGs from a GameMaterial folder beside the build, marks which of 40
 * slots have files in SaveData, and fills the four boxes of the current page with a thumbnail and
 * summary text. Update drives a phase counter: typenum 1 and 2 are timed waits, 3 accepts clicks,
 * and 4 carries out the action held in acmv. OnGUI draws the screen and records clicks in
 * thouchbox and ButtonChack, and the next Update acts on them. A click on a box whose slot holds a
 * save is handed to InformationScript.instanse.LogDoLoad. The public InfoDoLoad and InfoReset then
 * either carry the load through or return to phase 3. Application.LoadLevel is only reached
 * through acmv 10, after a black fade and a short timer, and fullscreen changes rebuild every
 * position around a 1280x720 layout.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Text;

public class LoadScript : MonoBehaviour
{

/// <summary>
/// Every image the screen draws, by fixed index: 0 background, 1 to 3 the start, save and back
/// buttons, 4 to 8 and 20 to 24 the page tabs, 9 to 12 the slot box backgrounds, 13 to 16 the slot
/// thumbnails, 17 the highlight frame, and 18 the hide image whose size sets the thumbnail size.
/// </summary>
Texture2D[] t2d; //バナー画像
/// <summary>
/// Drawn full-size over everything while blsw is set, so the screen is hidden during transitions.
/// </summary>
Texture2D bgblack;

//統括
public static LoadScript instanse = null;

/// <summary>
/// Turns on the bgblack cover. Fade callbacks, PushEsc and clicks while waiting to leave set it,
/// and step 4 of ChackFullScWin clears it.
/// </summary>
bool blsw;
/// <summary>
/// Set by ResetPage and by scene changes, so the next Update calls Resources.UnloadUnusedAssets
/// once and then clears it.
/// </summary>
bool resetswitch;
/// <summary>
/// Fullscreen state last acted on. A mismatch with Screen.fullScreen is what makes ChackFullScreen
/// rebuild the layout.
/// </summary>
bool oldFscreen ;

/// <summary>
/// Phase timer for typenum 1 and 2. Start sets it to 1.0, so phase 1 ends on the first Update.
/// </summary>
float countnum;
/// <summary>
/// Phase: 1 and 2 are timed waits, 3 is interactive (OnGUI offers the start, save, back and slot
/// buttons), and 4 runs the action in acmv. It is static, so other code can read or set it.
/// </summary>
public static int typenum;
//loadシーンを抜けるタイプ 0=ニューゲーム　1＝ロード 2=セーブ 3=設定
public static int acmv;
/// <summary>
/// Scene name read from the "from" preference in Start. It decides which buttons appear and where
/// back leads.
/// </summary>
public static string GameFrom;

/// <summary>
/// Slot box clicked in this frame, 1 to 4 from top to bottom, or 0 for none. OnGUI sets it, and
/// Update consumes and clears it.
/// </summary>
int thouchbox;
//セーブファイル選択ボックス

int ButtonChack;
//押して実行するボタン

int size=41;
/// <summary>
/// Indexed by slot number 1 to 40, so a size of 41 leaves index 0 unused. ReadSaveData sets an
/// entry when a matching file exists.
/// </summary>
int[] savedata;
//empty=0 not empty=1
string[] savetext;
//pageの選択情報

int cfwcnt;
/// <summary>
/// Seconds left before ChackFullScWin moves from step 1 to step 2. It is counted down to exactly 0.
/// </summary>
float feedcnt;
/// <summary>
/// Slot number of the chosen box, pagenum*4+thouchbox-4, which LoadActive passes to
/// QSaveQLoadScript.
/// </summary>
int will_loadnum;

/// <summary>
/// Scene to load once acmv reaches 10. If it is empty, the timer runs without loading anything.
/// </summary>
string lebelname =string.Empty;
/// <summary>
/// Delay before LoadLevel in acmv 10. It starts at 0.4 s and is raised to 1 after a load call, so
/// the call is not repeated on the following frames.
/// </summary>
float acrosstimer = 0.4f;

//ウィンドウサイズ
float winaspx;
/// <summary>
/// Offsets that centre the 1280x720 layout in a fullscreen resolution of another aspect ratio. Both
/// are 0 in a window.
/// </summary>
float winaspy;

//表示するページ
int pagenum = 1;

/// <summary>
/// Style for the save summary labels. Start sets it to white, 16 px, wrapped rich text.
/// </summary>
GUIStyle fstyle = new GUIStyle();
/// <summary>
/// Default GUIStyle with no background, so GUI.Button draws only the texture passed in its
/// GUIContent.
/// </summary>
GUIStyle gstyle = new GUIStyle();

//------------------------------------------------------------------------
//システムファイル
//------------------------------------------------------------------------
string[] loadsystem;
static int text_num;
/// <summary>
/// Lines of the last save text file that LoadSaveData read. The field is static and shared across
/// calls, so a missing file leaves the previous file's lines in place.
/// </summary>
static string[] texts;
/// <summary>
/// Image names read by LoadsystemRead. Each _on name is the highlighted variant that is swapped in
/// on hover or click.
/// </summary>
string wall_save;
string wall_load;
string btn_save;
string btn_save_on;
string btn_load;
string btn_load_on;
string btn_start;
string btn_start_on;
string btn_back;
string btn_back_on;
string pbtn_sel1;
string pbtn_sel1_on;
string pbtn_sel2;
string pbtn_sel2_on;
string pbtn_sel3;
string pbtn_sel3_on;
string pbtn_sel4;
string pbtn_sel4_on;
string pbtn_sel5;
string pbtn_sel5_on;
/// <summary>
/// Normal and highlighted tab images for pages 1 to 10, filled from the page1 to page10 lines of
/// the layout file.
/// </summary>
string[] pbtn_sel = new string[10];
string[] pbtn_sel_on = new string[10];
/// <summary>
/// Image names for the slot box background, the placeholder for empty slots, and the highlight
/// frame.
/// </summary>
string sl_sam_bg;
string sl_hide;
string sl_waku;
	
	//文字が挿入される位置
	int loadtxt_x = 220;
	/// <summary>
	/// Offsets from a slot box's position and size to the rectangle of its summary label: 220 to
	/// the right, 10 down, 230 narrower and 30 shorter than the box.
	/// </summary>
	int loadtxt_y = 10;
	int loadtxt_w=-230;
	int loadtxt_h = -30;

/// <summary>
/// Image names for the digits 0 to 9 used to print slot numbers.
/// </summary>
string number_0;
string number_1;
string number_2;
string number_3;
string number_4;
string number_5;
string number_6;
string number_7;
string number_8;
string number_9;
/// <summary>
/// Digit textures, indexed by the digit they show.
/// </summary>
Texture2D[] buttonnum = new Texture2D[10];

//座標管理
int[] nowflg = new int[50];
/// <summary>
/// Hover flags by tooltip index. nowflg marks what is under the pointer in this pass, and didflg
/// marks what the textures currently reflect, so images are swapped only when the two differ.
/// </summary>
int[] didflg = new int[50];
/// <summary>
/// Layout positions by t2d index, in 1280x720 coordinates plus the offsets. Entries 13 to 16 are
/// offsets of the thumbnails inside their boxes, and 17 is the frame, parked at 2000,2000 when
/// hidden.
/// </summary>
Vector2[] pos = new Vector2[26];
/// <summary>
/// Slot number positions: 0 to 3 hold one digit in each box, and 4 to 11 are tens and ones pairs
/// for each box.
/// </summary>
Vector2[] numpos = new Vector2[12];

//フェードタイマー管理

float timecount;


#region Awake (enable FullScreen)
/// <summary>
/// Computes the letterbox offsets before Start runs SetPos. When the display is taller than 16:9,
/// the width stays 1280 and the layout is centred vertically: 1280x1024 gives nh = 1280*1024/1280 =
/// 1024 and winaspy = (1024-720)/2 = 152. Otherwise the height stays 720 and the layout is centred
/// horizontally: 2560x1080 gives 720*2560/1080 ≈ 1706.7 and winaspx ≈ 213.3.
/// </summary>
void Awake()
{

oldFscreen = Screen.fullScreen;
					
	if(Screen.fullScreen){
		if(Screen.currentResolution.height*16>Screen.currentResolution.width*9){
		float nw = 1280*Screen.currentResolution.height;
		float nh =nw / Screen.currentResolution.width;
		winaspy =(nh-720)/2;
		}else{
		float nh = 720*Screen.currentResolution.width;
		float nw =nh / Screen.currentResolution.height;
		winaspx =(nw-1280)/2;
		}	
	}
}
#endregion	

#region Start ( Get Save Data )
/// <summary>
/// The order matters here. LoadsystemRead must fill the image names before any LoadTexture2D call,
/// SetPos needs the offsets from Awake, and ReadSaveData must mark the slots before ResetPage loads
/// thumbnails.
/// </summary>
void Start()
{

FadeInOutScript.StartAlphaFade(Color.black, true, 0.5f, 0.1f);
// PlayerPrefs.GetInt returns 0 when the key has never been written: page 1 then.
pagenum = PlayerPrefs.GetInt("SLPageN");
if (pagenum == 0){
	pagenum = 1;
}
//前がどこから来たのか読み込む
GameFrom = (PlayerPrefs.GetString("from"));
// Records this scene as the previous one for whatever loads next, while GameFrom keeps the old
// value for this screen's own decisions.
PlayerPrefs.SetString("from","LoadScene");

// Static handle that other scripts reach this screen through. It points to the latest instance
// that ran Start.
instanse = this;

//Texture2Dの初期化
t2d = new Texture2D[size];
// All 41 entries start as empty 0x0 textures, so entries never loaded here, such as 19 and 25 to
// 40, are not null.
savedata = new int[size];
savetext = new string[size];
	for (int i = 0; i < size; i++)
	{
	t2d[i]= new Texture2D(0, 0);
	savetext[i] = string.Empty;
	savedata[i] = 0;
	}

	//loadsceneのフェードスタート
	countnum = 1.0f;
	// Starts in phase 1. Because countnum is already 1.0, the first Update moves straight to the
	// 0.4 s wait.
	typenum = 1;

	// Must run before the loads below, which use the names it reads.
	LoadsystemRead();

	//背景の読み込み
	bgblack=new Texture2D(0, 0);
	bgblack= LoadTexture2D("bgimage", "black");

	//システム画像の読み込み
	t2d[0]= LoadTexture2D("saveloadimage", wall_load);
	// Tab images start in their normal state. The block that follows replaces the current page's
	// tab with its highlighted image.
	t2d[1]= LoadTexture2D("saveloadimage", btn_start);
	t2d[2]= LoadTexture2D("saveloadimage", btn_save);
	t2d[3]= LoadTexture2D("saveloadimage", btn_back);
	t2d[4]= LoadTexture2D("saveloadimage",pbtn_sel[0]);
	t2d[5]= LoadTexture2D("saveloadimage",pbtn_sel[1]);
	t2d[6]= LoadTexture2D("saveloadimage", pbtn_sel[2]);
	t2d[7]= LoadTexture2D("saveloadimage",pbtn_sel[3]);
	t2d[8]= LoadTexture2D("saveloadimage",pbtn_sel[4]);
	
	t2d[20]= LoadTexture2D("saveloadimage",pbtn_sel[5]);
	t2d[21]= LoadTexture2D("saveloadimage",pbtn_sel[6]);
	t2d[22]= LoadTexture2D("saveloadimage",pbtn_sel[7]);
	t2d[23]= LoadTexture2D("saveloadimage",pbtn_sel[8]);
	t2d[24]= LoadTexture2D("saveloadimage",pbtn_sel[9]);
	
	
		//選択済みパネルの読み込み
		if(pagenum==1)t2d[4]= LoadTexture2D("saveloadimage",pbtn_sel_on[0]);
		if(pagenum==2)t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel_on[1]);
		if(pagenum==3)t2d[6]= LoadTexture2D("saveloadimage", pbtn_sel_on[2]);
		if(pagenum==4)t2d[7]= LoadTexture2D("saveloadimage",pbtn_sel_on[3]);
		if(pagenum==5)t2d[8]= LoadTexture2D("saveloadimage",pbtn_sel_on[4]);
		
		if(pagenum==6)t2d[20]=LoadTexture2D("saveloadimage",pbtn_sel_on[5]);
		if(pagenum==7)t2d[21]=LoadTexture2D("saveloadimage",pbtn_sel_on[6]);
		if(pagenum==8)t2d[22]=LoadTexture2D("saveloadimage",pbtn_sel_on[7]);
		if(pagenum==9)t2d[23]=LoadTexture2D("saveloadimage",pbtn_sel_on[8]);
		if(pagenum==10)t2d[24]=LoadTexture2D("saveloadimage",pbtn_sel_on[9]);
		
	// The four slot boxes share one background image and start with the placeholder thumbnail
	// until ResetPage swaps in real thumbnails.
	t2d[9]= LoadTexture2D("saveloadimage", sl_sam_bg);
	t2d[10]= LoadTexture2D("saveloadimage", sl_sam_bg);
	t2d[11]= LoadTexture2D("saveloadimage", sl_sam_bg);
	t2d[12]= LoadTexture2D("saveloadimage", sl_sam_bg);
	t2d[13]= LoadTexture2D("recallimage", sl_hide);
	t2d[14]= LoadTexture2D("recallimage", sl_hide);
	t2d[15]= LoadTexture2D("recallimage", sl_hide);
	t2d[16]= LoadTexture2D("recallimage", sl_hide);
	t2d[17]= LoadTexture2D("saveloadimage",sl_waku);
	t2d[18]= LoadTexture2D("recallimage", sl_hide);
	// Digit images come from the recallimage folder, not saveloadimage.
	buttonnum[0]= LoadTexture2D("recallimage", number_0);
	buttonnum[1]= LoadTexture2D("recallimage", number_1);
	buttonnum[2]= LoadTexture2D("recallimage", number_2);
	buttonnum[3]= LoadTexture2D("recallimage", number_3);
	buttonnum[4]= LoadTexture2D("recallimage", number_4);
	buttonnum[5]= LoadTexture2D("recallimage", number_5);
	buttonnum[6]= LoadTexture2D("recallimage", number_6);
	buttonnum[7]= LoadTexture2D("recallimage", number_7);
	buttonnum[8]= LoadTexture2D("recallimage", number_8);
	buttonnum[9]= LoadTexture2D("recallimage", number_9);

	// Applies the Awake offsets to the button layout.
	SetPos();

	fstyle.fontSize =16;
	fstyle.richText=true;
	fstyle.wordWrap=true;
	fstyle.alignment= TextAnchor.UpperLeft;
	fstyle.normal.textColor = Color.white;

	// Marks occupied slots first, because ResetPage reads savedata to choose between a thumbnail
	// and the placeholder.
	ReadSaveData();
	ResetPage();
}
#endregion

#region SetPos ( Set Buttons Pos)
/// <summary>
/// Rebuilds every position from constants and adds the current offsets once. Because of this it can
/// be called again after a resolution change without the shift piling up.
/// </summary>
void SetPos(){
//ボタン座標設定
pos[0]=new Vector2(0,0);
pos[2]=new Vector2(702,20);
pos[1]=new Vector2(872,20);
pos[3]=new Vector2(1042,20);
pos[4]=new Vector2(752,662);
pos[5]=new Vector2(835,662);
pos[6]=new Vector2(918,662);
pos[7]=new Vector2(1001,662);
pos[8]=new Vector2(1084,662);
pos[9]=new Vector2(284,123);
pos[10]=new Vector2(284,243);
pos[11]=new Vector2(284,363);
pos[12]=new Vector2(284,483);
pos[13]=new Vector2(43,7);
pos[14]=new Vector2(43,7);
pos[15]=new Vector2(43,7);
pos[16]=new Vector2(43,7);
pos[17]=new Vector2(2000,2000);
pos[18]=new Vector2(19,19);

numpos[0]=new Vector2(285,200);
numpos[1]=new Vector2(285,320);
numpos[2]=new Vector2(285,440);
numpos[3]=new Vector2(285,560);
numpos[4]=new Vector2(285,200);
numpos[5]=new Vector2(300,200);
numpos[6]=new Vector2(285,320);
numpos[7]=new Vector2(300,320);
numpos[8]=new Vector2(285,440);
numpos[9]=new Vector2(300,440);
numpos[10]=new Vector2(285,560);
numpos[11]=new Vector2(300,560);
	//調整
	for(int i=0;i<24;i++){
	// Jumps from 13 to 19, so the thumbnail offsets 13 to 16 stay relative to their boxes and the
	// frame at 17 and entry 18 are left unshifted.
	if(i==13) i=19;
	pos[i].x=pos[i].x+winaspx;
	pos[i].y=pos[i].y+winaspy;
	}
	// Slot number positions get the same offset.
	for(int i=0;i<12;i++){
	numpos[i].x=numpos[i].x+winaspx;
	numpos[i].y=numpos[i].y+winaspy;
	}
}
#endregion

#region ReadSaveData (Ready Save Data)
/// <summary>
/// Scans SaveData and all its subfolders. A path containing savedata01d or savedata1d marks slot 1,
/// and so on up to slot 40. Both forms match the names ResetPage builds: savedata0Nd below 10 and
/// savedataNd from 10 on.
/// </summary>
void ReadSaveData(){
//セーブデータの一覧を持ってくる
string[] result = Directory.GetFiles( Application.dataPath+"/../../GameMaterial/SaveData", "*", SearchOption.AllDirectories );
if(result!= null){
	for(int i=0;i<result.Length;i++){
		for(int n=1;n<size;n++){
		// Matching is by substring anywhere in the path, so the file may sit in any subfolder and
		// have any extension.
		if(result[i].IndexOf("savedata0"+n+"d")>= 0 || result[i].IndexOf("savedata"+n+"d")>= 0){
		savedata[n]=1;
		}
		}
	}	
}
}
#endregion

#region Update (Main)
/// <summary>
/// Runs each frame in this order: asset unload, phase timers, the acmv action, the deferred page
/// reload, slot-click handling, and then the fullscreen checks.
/// </summary>
void Update()
{

	//シーン切り替えスイッチ

	if (resetswitch)
	{
	resetswitch = false;

	// Lets Unity unload assets that are no longer referenced, such as textures replaced by
	// ResetPage or by hover swaps.
	Resources.UnloadUnusedAssets();
	}

	//フェードタイマー
	//typenum==1　フェードイン
	//typenum==2　待機
	//typenum==3　フェードアウト
	//typenum==4　処理を行.っている
	if(typenum==1){
	// Phase 1 ends once countnum reaches 1. countnum is then reset so that phase 2 times from
	// zero.
	if(countnum<1)countnum += Time.deltaTime;
		else if(countnum >= 1){
		countnum = 0;
		typenum =2;
		}	
	}	

	if(typenum==2){
	// Phase 2 lasts 0.4 s, about 24 frames at 60 fps, before clicks are accepted in phase 3.
	if(countnum<0.4)countnum += Time.deltaTime;
		else if(countnum >= 0.4){
		countnum = 0;
		typenum =3;
		}	
	}

	//typenum==4　処理を行っている
	if (typenum ==4){
		// Start button: from the game or save scene, the request goes to
		// InformationScript.instanse.LogBaclTitle and acmv becomes 11, which Update does not act
		// on. From anywhere else it fades straight to GameTitle.
		if(acmv==1){
		//LoadBaclc
			if((GameFrom.Equals("GameMain")||GameFrom.Equals("SaveScene"))){
			InformationScript.instanse.LogBaclTitle("load");
			acmv=11;
			}else{
			acmv=10;
			// When FadeInOutScript invokes this callback, blsw turns on the black cover.
			FadeInOutScript.StartAlphaFade(Color.black,false, 0.5f, 0,()=>blsw=true);
			lebelname ="GameTitle";
			resetswitch = true;
			}
		}else if(acmv==2){
		//Load→Save
		acmv=10;
		//アルファ変更：black 方式切り替え スイッチオン 切り替え速度　遅延 完了時間
		FadeInOutScript.StartAlphaFade(Color.black,false, 0.5f, 0,()=>blsw=true);
		lebelname ="SaveScene";
			// Start overwrote the "from" preference with LoadScene, so it is put back to CMap1 for
			// the save scene when the player came from there.
			if(GameFrom.Equals("CMap1")){
			PlayerPrefs.SetString("from","CMap1");
			}
		resetswitch = true;
		}else if(acmv==3){
		acmv = 10;
		FadeInOutScript.StartAlphaFade(Color.black,false,0.5f,0,()=>blsw=true);
		// Back returns to ClickableMap when the player came from CMap1, and to GameMain otherwise.
		if (GameFrom.Equals("CMap1")) {
			lebelname = "ClickableMap";
		} else {
			lebelname="GameMain";
		}
		resetswitch= true;
		}else if(acmv==5){
		acmv = 10;
		FadeInOutScript.StartAlphaFade(Color.black,false,0.5f,0,()=>blsw=true);
		lebelname = "GameTitle";
			resetswitch = true;
		}else if(acmv==10){
		// acrosstimer counts down across frames. With its initial 0.4 s, the load is requested
		// about 0.4 s after acmv first becomes 10.
		acrosstimer-=Time.deltaTime;
			if( acrosstimer<0 && lebelname != string.Empty){
			Application.LoadLevel(lebelname);
			// Raised to 1 s so the same load is not requested again on the next frames.
			acrosstimer=1f;
			}
		}
		// While waiting to leave, and with no InformationScript dialog shown, any click or key
		// turns on the black cover at once.
		if(acmv == 10 && !InformationScript.instanse.showDaialog){
			if(Input.GetMouseButtonDown(0)||Input.anyKeyDown) blsw = true;
		}
	}
	// Page changes from OnGUI are applied here, one frame later, by reloading the four boxes.
	if (ButtonChack == 1) {
	ResetPage();
	ButtonChack = 0;
	}
	

		// A box was clicked. The frame moves to it, and only a box whose slot holds a save starts
		// a load.
		if(thouchbox != 0){
		bool check = false;
		WakuMove();
		// Each page line amounts to checking savedata[pagenum*4+thouchbox-4]; for page 3, box 2,
		// that is slot 10.
		if(pagenum==1)if(savedata[1]==1&&thouchbox ==1 || savedata[2]==1&&thouchbox ==2 || savedata[3]==1&&thouchbox ==3 ||savedata[4]==1&&thouchbox ==4) check = true;
		if(pagenum==2)if(savedata[5]==1&&thouchbox ==1 || savedata[6]==1&&thouchbox ==2 || savedata[7]==1&&thouchbox ==3 || savedata[8]==1&&thouchbox ==4) check = true;
		if(pagenum==3)if(savedata[9]==1&&thouchbox ==1 || savedata[10]==1&&thouchbox ==2 || savedata[11]==1&&thouchbox ==3 || savedata[12]==1&&thouchbox ==4) check = true;
		if(pagenum==4)if(savedata[13]==1&&thouchbox ==1 || savedata[14]==1&&thouchbox ==2 || savedata[15]==1&&thouchbox ==3 || savedata[16]==1&&thouchbox ==4) check = true;
		if(pagenum==5)if(savedata[17]==1&&thouchbox ==1 || savedata[18]==1&&thouchbox ==2 || savedata[19]==1&&thouchbox ==3 || savedata[20]==1&&thouchbox ==4) check = true;
		if(pagenum==6)if(savedata[21]==1&&thouchbox ==1 || savedata[22]==1&&thouchbox ==2 || savedata[23]==1&&thouchbox ==3 || savedata[24]==1&&thouchbox ==4) check = true;
		if(pagenum==7)if(savedata[25]==1&&thouchbox ==1 || savedata[26]==1&&thouchbox ==2 || savedata[27]==1&&thouchbox ==3 || savedata[28]==1&&thouchbox ==4) check = true;
		if(pagenum==8)if(savedata[29]==1&&thouchbox ==1 || savedata[30]==1&&thouchbox ==2 || savedata[31]==1&&thouchbox ==3 || savedata[32]==1&&thouchbox ==4) check = true;
		if(pagenum==9)if(savedata[33]==1&&thouchbox ==1 || savedata[34]==1&&thouchbox ==2 || savedata[35]==1&&thouchbox ==3 || savedata[36]==1&&thouchbox ==4) check = true;
		if(pagenum==10)if(savedata[37]==1&&thouchbox ==1 || savedata[38]==1&&thouchbox ==2 || savedata[39]==1&&thouchbox ==3 || savedata[40]==1&&thouchbox ==4) check = true;
			if(check){
			typenum=4;
			// Same mapping as the check above: page 2, box 4 gives 8+4-4 = 8.
			will_loadnum =pagenum*4+thouchbox-4;
			// typenum is now 4 with acmv left as it was. LoadActive runs only when InfoDoLoad is
			// called, and InfoReset returns to phase 3.
			InformationScript.instanse.LogDoLoad();
			}
	// Cleared every frame, so a click on an empty box only moves the frame.
	thouchbox = 0;
	}

		ChackFullScreen();

	//スクショのサイズ縮小を防ぐ用
	if(!Screen.fullScreen){
	// In a window, any other size is forced back to 1280x720.
	if(Screen.width!=1280||Screen.height!=720) Screen.SetResolution(1280, 720, false);
	}
}
#endregion

#region ChackFullScWin
/// <summary>
/// Multi-frame fullscreen switch driven by cfwcnt. The default case sees a change, starts a 1.5 s
/// fade and sets a 0.8 s wait. Step 1 waits for feedcnt to reach 0 and covers the screen. Step 2
/// drops to a 1280x720 window. Step 3 applies the fullscreen or windowed resolution and rebuilds
/// positions. Step 4 removes the cover and calls StartAlphaFade with its second argument true, as
/// Start does.
/// </summary>
void ChackFullScWin(){
// Counts down and clamps at 0, since step 1 compares feedcnt with exactly 0.
if(feedcnt != 0){
feedcnt -= Time.deltaTime;
if(feedcnt <0 ){
feedcnt = 0;
}
}

	switch(cfwcnt){
	case 5:
	oldFscreen = Screen.fullScreen;
	cfwcnt = 0;
	break;
	case 4:
	cfwcnt =0;
	blsw =false;
	FadeInOutScript.StartAlphaFade(Color.black,true,1,0.1f);
	break;
	case 3:
		// oldFscreen already holds the new state here, because the default case set it.
		if(oldFscreen){
		if(Screen.currentResolution.height*16>Screen.currentResolution.width*9){
		float nw = 1280*Screen.currentResolution.height;
		float nh =nw / Screen.currentResolution.width;
		Screen.SetResolution(1280,(int)nh, true);
		winaspy =(nh-720)/2;
		}else{
		float nh = 720*Screen.currentResolution.width;
		float nw =nh / Screen.currentResolution.height;
		Screen.SetResolution((int)nw, 720, true);
		winaspx =(nw-1280)/2;
		}
		SetPos();
		}else{
		Screen.SetResolution(1280, 720, false);
		winaspx =0;
		winaspy =0;
		SetPos();
		}
		cfwcnt =4;
	break;
	case 2:
	Screen.SetResolution(1280, 720, false);
	cfwcnt =3;
	break;
	case 1:
		if(feedcnt==0){
		blsw=true;
		cfwcnt =2;
		}
	break;	
	default:
		// Records the new state first, so this check does not fire again while steps 1 to 4 run.
		if(oldFscreen!=Screen.fullScreen && cfwcnt == 0){
		oldFscreen = Screen.fullScreen;
		cfwcnt =1;
		FadeInOutScript.StartAlphaFade(Color.black,false,1.5f,0.1f);
		feedcnt = 0.8f;
		if(oldFscreen){
		Screen.SetResolution(1280, 720, false);
		}else if(Screen.currentResolution.height*16>Screen.currentResolution.width*9){
		float nw = 1280*Screen.currentResolution.height;
		float nh =nw / Screen.currentResolution.width;
		Screen.SetResolution(1280,(int)nh, true);
		winaspy =(nh-720)/2;
		}else{
		float nh = 720*Screen.currentResolution.width;
		float nw =nh / Screen.currentResolution.height;
		Screen.SetResolution((int)nw, 720, true);
		winaspx =(nw-1280)/2;
		}
		}
	break;
	}
}
#endregion

#region ChackFullScreen

/// <summary>
/// Per-frame check called from Update. When Screen.fullScreen differs from oldFscreen, it
/// recomputes the offsets with the same aspect rule as Awake, sets the resolution and rebuilds
/// positions with SetPos.
/// </summary>
void ChackFullScreen(){
	if(oldFscreen!=Screen.fullScreen){
	oldFscreen = Screen.fullScreen;
		if(Screen.fullScreen){
		if(Screen.currentResolution.height*16>Screen.currentResolution.width*9){
		float nw = 1280*Screen.currentResolution.height;
		float nh =nw / Screen.currentResolution.width;
		// Passes through a 1280x720 window before setting the fullscreen size. The size pins the
		// width to 1280 here, or the height to 720 in the other branch, and lets the other side
		// follow the display's aspect.
		Screen.SetResolution(1280, 720, false);
		Screen.SetResolution(1280,(int)nh, true);
		winaspy =(nh-720)/2;
		}else{
		float nh = 720*Screen.currentResolution.width;
		float nw =nh / Screen.currentResolution.height;
		Screen.SetResolution(1280, 720, false);
		Screen.SetResolution((int)nw, 720, true);
		winaspx =(nw-1280)/2;
		}
		SetPos();
		}else{
		// Back in a window, both offsets are 0 and the layout sits at its base positions.
		Screen.SetResolution(1280, 720, false);
		winaspx =0;
		winaspy =0;
		SetPos();
		}
	}
}
#endregion	

#region ResetPage ( Change Index )
//PageSelectの変更
void ResetPage(){
	
	//セーブデータの読み込みと表示
	//まず画像をリセット
	if (pagenum != 1)t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
	// Tabs 1 to 5, other than the current page, go back to their normal image. The current tab
	// keeps the highlight that OnGUI or Start gave it.
	if (pagenum != 2)t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
	if (pagenum != 3)t2d[6] = LoadTexture2D("saveloadimage", pbtn_sel[2]);
	if (pagenum != 4)t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
	if (pagenum != 5)t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);

// Visits the four slots of the current page; page 2 gives i = 5 to 8. i%4 picks the box (1, 2, 3,
// and 0 for the fourth), which selects both the t2d entry 13 to 16 and the savetext entry 0 to 3.
for(int i=pagenum*4-3;i<pagenum*4+1;i++){
		// Slots below 10 use a zero-padded name, so slot 5 reads savedata05t.png and savedata05d.
		// From slot 10 on the name is plain, for example savedata12t.
		if(i<10){
		if (i%4==1) {
			if(savedata[i]==1){
			t2d[13] = LoadTexture2D("SaveData","savedata0"+i+"t");
			savetext[0] = LoadSaveData("savedata0"+i+"d");
			}else{
			// Empty slot: the placeholder image is used. savetext keeps its old value, but OnGUI
			// only draws labels for occupied slots.
			t2d[13] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}	
		if (i%4==2) {
			if(savedata[i]==1){
			t2d[14] = LoadTexture2D("SaveData","savedata0"+i+"t");
			savetext[1] = LoadSaveData("savedata0"+i+"d");
			}else{
			t2d[14] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
		if (i%4==3) {
			if(savedata[i]==1){
			t2d[15] = LoadTexture2D("SaveData","savedata0"+i+"t");
			savetext[2] = LoadSaveData("savedata0"+i+"d");
			}else{
			t2d[15] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
		if (i%4==0) {
			if(savedata[i]==1){
			t2d[16] = LoadTexture2D("SaveData","savedata0"+i+"t");
			savetext[3] = LoadSaveData("savedata0"+i+"d");
			}else{
			t2d[16] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
	}else{
		if (i%4==1) {
			if(savedata[i]==1){
			t2d[13] = LoadTexture2D("SaveData","savedata"+i+"t");
			savetext[0] = LoadSaveData("savedata"+i+"d");
			}else{
			t2d[13] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}	
		if (i%4==2) {
			if(savedata[i]==1){
			t2d[14] = LoadTexture2D("SaveData","savedata"+i+"t");
			savetext[1] = LoadSaveData("savedata"+i+"d");
			}else{
			t2d[14] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
		if (i%4==3) {
			if(savedata[i]==1){
			t2d[15] = LoadTexture2D("SaveData","savedata"+i+"t");
			savetext[2] = LoadSaveData("savedata"+i+"d");
			}else{
			t2d[15] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
		if (i%4==0) {
			if(savedata[i]==1){
			t2d[16] = LoadTexture2D("SaveData","savedata"+i+"t");
			savetext[3] = LoadSaveData("savedata"+i+"d");
			}else{
			t2d[16] = LoadTexture2D("recallimage", sl_hide);
			
			}
		}
	}
}
// Schedules Resources.UnloadUnusedAssets on the next Update now that the textures have been
// replaced.
resetswitch =true;
}
#endregion

#region WakuMove (Event)
/// <summary>
/// Moves the highlight frame onto the clicked box. x is 287, three pixels right of the boxes at
/// 284, and y matches the box rows, both plus the current offsets. A thouchbox of 0 leaves the
/// frame where it is.
/// </summary>
void WakuMove(){
//枠の移動
	if(thouchbox==1){
	pos[17].x =287+winaspx;
	pos[17].y =123+winaspy;
	}
	if(thouchbox ==2){
	pos[17].x =287+winaspx;
	pos[17].y =243+winaspy;
	}
	if(thouchbox ==3){
	pos[17].x =287+winaspx;
	pos[17].y =363+winaspy;
	}
	if(thouchbox ==4){
	pos[17].x =287+winaspx;
	pos[17].y =483+winaspy;
	}
}
#endregion

#region LoadActive ( Change Save Data )
//データロードの処理
void LoadActive(){
//各nowポイントを設定
Debug.Log("across number="+will_loadnum);
	// Hands the slot number to QSaveQLoadScript.instanse.LoadPageLoad before the scene change is
	// set up.
	QSaveQLoadScript.instanse.LoadPageLoad(will_loadnum);

//リセット
	thouchbox=0;
//ゲーム画面へ行くための設定をして画面移行
	PlayerPrefs.SetString("base","LoadGame");
	// The load always continues in GameMain, whichever scene the player came from.
	lebelname="GameMain";

	FadeInOutScript.StartAlphaFade(Color.black,false,0.5f,0,()=>blsw=true);
	// acmv 10 together with typenum 4 makes Update run the leave timer and then load lebelname.
	acmv = 10;
	typenum = 4;
}
#endregion

#region OnGUI (Event Botton)
/// <summary>
/// Runs once per GUI event, so each button check and draw here can run several times in a frame.
/// Clicks only set fields, and Update acts on them.
/// </summary>
void OnGUI()
{
GUI.depth=1;
//初期描画
GUI.DrawTexture(new Rect(winaspx,winaspy,t2d[0].width,t2d[0].height), t2d[0]);

	//フェーズイン・待機・フェードアウト
	if(typenum==1||typenum==2||typenum==3||typenum==4){

		//パネル
		//Loadの場合ボタンを出す
		if(pagenum==1)	GUI.DrawTexture(new Rect(pos[4].x,pos[4].y,t2d[4].width,t2d[4].height),t2d[4]);
		// The current page's tab is drawn as a plain texture rather than a button, so it cannot be
		// clicked again.
		if(pagenum==2)	GUI.DrawTexture(new Rect(pos[5].x,pos[5].y,t2d[5].width,t2d[5].height),t2d[5]);
		if(pagenum==3)	GUI.DrawTexture(new Rect(pos[6].x,pos[6].y,t2d[6].width,t2d[6].height),t2d[6]);
		if(pagenum==4)	GUI.DrawTexture(new Rect(pos[7].x,pos[7].y,t2d[7].width,t2d[7].height),t2d[7]);
		if(pagenum==5)	GUI.DrawTexture(new Rect(pos[8].x,pos[8].y,t2d[8].width,t2d[8].height),t2d[8]);
		// Tabs for pages 1 to 5, other than the current one, are buttons. Each tooltip is its t2d
		// index (4 to 8), so HoverChack can tell which one is under the pointer.
		for(int i=1;i<6;i++){
			if(!(i==pagenum)){
			if(i<6){
				if(GUI.Button(new Rect(pos[3+i].x,pos[3+i].y,t2d[3+i].width,t2d[3+i].height),new GUIContent(t2d[3+i],string.Empty+(3+i)),gstyle)){
					// The extra Input.GetMouseButtonUp(0) check requires the left button to have
					// been released in this frame.
					if (Input.GetMouseButtonUp(0)) {
					pagenum=i;
					// ResetPage runs from Update on the next frame. The tab highlight is set here,
					// and the page is saved to SLPageN for the next visit.
					ButtonChack = 1;
					Debug.Log("Page:"+i);
					//ボタンを押した時に色変えて、前の色を戻す
					t2d[3+i]=LoadTexture2D("saveloadimage",pbtn_sel_on[i-1]);
					//保存用のページ数も保存
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
			}else if(GUI.Button(new Rect(pos[13+i].x,pos[13+i].y,t2d[14+i].width,t2d[14+i].height),new GUIContent(t2d[14+i],string.Empty+(7+i)),gstyle)){
				if (Input.GetMouseButtonUp(0)) {
					pagenum=i;
					ButtonChack = 1;
					//ボタンを押した時に色変えて、前の色を戻す
					t2d[14+i]=LoadTexture2D("saveloadimage",pbtn_sel_on[i-1]);
					//保存用のページ数も保存
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
					}
			}
		}
	}
}

	//Loadの場合はSELECTとして処理しない
	if(typenum==3 || typenum == 10 ||typenum ==11){
		// The action and slot buttons are live only in this branch. Their tooltips "1" to "12"
		// match t2d indices, which HoverChack uses.
		if (GUI.Button(new Rect(pos[1].x,pos[1].y,t2d[1].width,t2d[1].height),new GUIContent(t2d[1],"1"),gstyle)){
		if (Input.GetMouseButtonUp(0)) {

		//NEW GAME へ
		typenum =4;
		t2d[1]= LoadTexture2D("saveloadimage",btn_start_on);
		// Update performs the action on its next frame, because typenum is now 4.
		acmv=1;
		CreateSeScript.instanse.LoadSE("sys_yes");
		}
		}

		//Loadボタン
	if(GameFrom.Equals("GameMain")||GameFrom.Equals("SaveScene")||GameFrom.Equals("CMap1")){
		// Save and back appear only when the player came from GameMain, SaveScene or CMap1.
		if (GUI.Button(new Rect(pos[2].x,pos[2].y,t2d[2].width,t2d[2].height),new GUIContent(t2d[2],"2"),gstyle)){
			if (Input.GetMouseButtonUp(0)) {
			typenum =4;
			acmv=2;
			Debug.Log("Load");
			t2d[2]= LoadTexture2D("saveloadimage",btn_save_on);
			CreateSeScript.instanse.LoadSE("sys_yes");
			}
		}

		//BACKボタン

		if (GUI.Button(new Rect(pos[3].x,pos[3].y,t2d[3].width,t2d[3].height),new GUIContent(t2d[3],"3"),gstyle)){
			if (Input.GetMouseButtonUp(0)) {
			typenum =4;
			acmv=3;
			Debug.Log("config");
			t2d[3]= LoadTexture2D("saveloadimage",btn_back_on);
			CreateSeScript.instanse.LoadSE("sys_yes");
			}
		}
	}

		//セーブボックス
		if (GUI.Button(new Rect(pos[9].x,pos[9].y,t2d[9].width,t2d[9].height),new GUIContent(t2d[9],"9"),gstyle)){
			// Only records the box; Update decides whether it starts a load.
			if (Input.GetMouseButtonUp(0)) thouchbox=1;
		}

		if (GUI.Button(new Rect(pos[10].x,pos[10].y,t2d[10].width,t2d[10].height),new GUIContent(t2d[10],"10"),gstyle)){
			if (Input.GetMouseButtonUp(0)) thouchbox=2;
		}

		if (GUI.Button(new Rect(pos[11].x,pos[11].y,t2d[11].width,t2d[11].height),new GUIContent(t2d[11],"11"),gstyle)){
			if (Input.GetMouseButtonUp(0)) thouchbox=3;
		}

		if (GUI.Button(new Rect(pos[12].x,pos[12].y,t2d[12].width,t2d[12].height),new GUIContent(t2d[12],"12"),gstyle)){
			if (Input.GetMouseButtonUp(0)) thouchbox=4;
		}

	// Thumbnails are drawn at the size of the hide image t2d[18], offset by pos[13] to pos[16]
	// inside each box, whatever the thumbnail's own pixel size.
	GUI.DrawTexture(new Rect(pos[9].x+pos[13].x,pos[9].y+pos[13].y,t2d[18].width,t2d[18].height), t2d[13]);
	GUI.DrawTexture(new Rect(pos[10].x+pos[14].x,pos[10].y+pos[14].y,t2d[18].width,t2d[18].height), t2d[14]);
	GUI.DrawTexture(new Rect(pos[11].x+pos[15].x,pos[11].y+pos[15].y,t2d[18].width,t2d[18].height), t2d[15]);
	GUI.DrawTexture(new Rect(pos[12].x+pos[16].x,pos[12].y+pos[16].y,t2d[18].width,t2d[18].height), t2d[16]);
	// The frame stays off screen at 2000,2000 until a hover or click moves it.
	GUI.DrawTexture(new Rect(pos[17].x,pos[17].y,t2d[17].width,t2d[17].height),t2d[17]);
	}
	

	//下に打つ文字は..フェードイン、待機の場合は上に打つ

	//フェーズイン・待機
	if(typenum==1 ||typenum==2 || typenum==4){

		// Outside phase 3 the same images are drawn without buttons, so they stay visible but do
		// nothing during the waits and the running action.
		GUI.DrawTexture(new Rect(pos[1].x,pos[1].y,t2d[1].width,t2d[1].height), t2d[1]);
		if(GameFrom.Equals("GameMain")||GameFrom.Equals("SaveScene")||GameFrom.Equals("CMap1")) GUI.DrawTexture(new Rect(pos[2].x,pos[2].y,t2d[2].width,t2d[2].height), t2d[2]);
		if(GameFrom.Equals("GameMain")||GameFrom.Equals("SaveScene")||GameFrom.Equals("CMap1")) GUI.DrawTexture(new Rect(pos[3].x,pos[3].y,t2d[3].width,t2d[3].height), t2d[3]);
		GUI.DrawTexture(new Rect(pos[9].x,pos[9].y,t2d[9].width,t2d[9].height), t2d[9]);
		GUI.DrawTexture(new Rect(pos[10].x,pos[10].y,t2d[10].width,t2d[10].height), t2d[10]);
		GUI.DrawTexture(new Rect(pos[11].x,pos[11].y,t2d[11].width,t2d[11].height), t2d[11]);
		GUI.DrawTexture(new Rect(pos[12].x,pos[12].y,t2d[12].width,t2d[12].height), t2d[12]);
		GUI.DrawTexture(new Rect(pos[9].x+pos[13].x,pos[9].y+pos[13].y,t2d[18].width,t2d[18].height), t2d[13]);
		GUI.DrawTexture(new Rect(pos[10].x+pos[14].x,pos[10].y+pos[14].y,t2d[18].width,t2d[18].height), t2d[14]);
		GUI.DrawTexture(new Rect(pos[11].x+pos[15].x,pos[11].y+pos[15].y,t2d[18].width,t2d[18].height), t2d[15]);
		GUI.DrawTexture(new Rect(pos[12].x+pos[16].x,pos[12].y+pos[16].y,t2d[18].width,t2d[18].height), t2d[16]);
		GUI.DrawTexture(new Rect(pos[17].x,pos[17].y,t2d[17].width,t2d[17].height),t2d[17]);
	}

//See Save Text And Number

//サムネイル表示
if(pagenum==1){
	// The summary text of each occupied slot sits inside its box at the loadtxt offsets.
	if(savedata[1]==1)GUI.Label(new Rect(pos[9].x+loadtxt_x,pos[9].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[9].height+loadtxt_h),savetext[0],fstyle);
	if(savedata[2]==1)GUI.Label(new Rect(pos[10].x+loadtxt_x,pos[10].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[10].height+loadtxt_h),savetext[1],fstyle);
	if(savedata[3]==1)GUI.Label(new Rect(pos[11].x+loadtxt_x,pos[11].y+loadtxt_y,t2d[11].width+loadtxt_w,t2d[11].height+loadtxt_h),savetext[2],fstyle);
	if(savedata[4]==1)GUI.Label(new Rect(pos[12].x+loadtxt_x,pos[12].y+loadtxt_y,t2d[12].width+loadtxt_w,t2d[12].height+loadtxt_h),savetext[3],fstyle);
	// Pages 1 and 2 print one digit per box; page 2 draws 5 to 8.
	GUI.DrawTexture(new Rect(numpos[0].x,numpos[0].y,buttonnum[0].width,buttonnum[0].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[1].x,numpos[1].y,buttonnum[1].width,buttonnum[1].height), buttonnum[2]);
	GUI.DrawTexture(new Rect(numpos[2].x,numpos[2].y,buttonnum[2].width,buttonnum[2].height), buttonnum[3]);
	GUI.DrawTexture(new Rect(numpos[3].x,numpos[3].y,buttonnum[3].width,buttonnum[3].height), buttonnum[4]);
}else if(pagenum==2){
	if(savedata[5]==1)GUI.Label(new Rect(pos[9].x+loadtxt_x,pos[9].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[9].height+loadtxt_h),savetext[0],fstyle);
	if(savedata[6]==1)GUI.Label(new Rect(pos[10].x+loadtxt_x,pos[10].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[10].height+loadtxt_h),savetext[1],fstyle);
	if(savedata[7]==1)GUI.Label(new Rect(pos[11].x+loadtxt_x,pos[11].y+loadtxt_y,t2d[11].width+loadtxt_w,t2d[11].height+loadtxt_h),savetext[2],fstyle);
	if(savedata[8]==1)GUI.Label(new Rect(pos[12].x+loadtxt_x,pos[12].y+loadtxt_y,t2d[12].width+loadtxt_w,t2d[12].height+loadtxt_h),savetext[3],fstyle);
	GUI.DrawTexture(new Rect(numpos[0].x,numpos[0].y,buttonnum[0].width,buttonnum[0].height), buttonnum[5]);
	GUI.DrawTexture(new Rect(numpos[1].x,numpos[1].y,buttonnum[1].width,buttonnum[1].height), buttonnum[6]);
	GUI.DrawTexture(new Rect(numpos[2].x,numpos[2].y,buttonnum[2].width,buttonnum[2].height), buttonnum[7]);
	GUI.DrawTexture(new Rect(numpos[3].x,numpos[3].y,buttonnum[3].width,buttonnum[3].height), buttonnum[8]);
}else if(pagenum==3){
	if(savedata[9]==1)GUI.Label(new Rect(pos[9].x+loadtxt_x,pos[9].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[9].height+loadtxt_h),savetext[0],fstyle);
	if(savedata[10]==1)GUI.Label(new Rect(pos[10].x+loadtxt_x,pos[10].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[10].height+loadtxt_h),savetext[1],fstyle);
	if(savedata[11]==1)GUI.Label(new Rect(pos[11].x+loadtxt_x,pos[11].y+loadtxt_y,t2d[11].width+loadtxt_w,t2d[11].height+loadtxt_h),savetext[2],fstyle);
	if(savedata[12]==1)GUI.Label(new Rect(pos[12].x+loadtxt_x,pos[12].y+loadtxt_y,t2d[12].width+loadtxt_w,t2d[12].height+loadtxt_h),savetext[3],fstyle);
	// Page 3 prints 9 as one digit in the first box, and 10, 11 and 12 as tens and ones pairs at
	// numpos 6 to 11.
	GUI.DrawTexture(new Rect(numpos[0].x,numpos[0].y,buttonnum[9].width,buttonnum[9].height), buttonnum[9]);
	GUI.DrawTexture(new Rect(numpos[6].x,numpos[6].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[7].x,numpos[7].y,buttonnum[0].width,buttonnum[0].height), buttonnum[0]);
	GUI.DrawTexture(new Rect(numpos[8].x,numpos[8].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[9].x,numpos[9].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[10].x,numpos[10].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[11].x,numpos[11].y,buttonnum[2].width,buttonnum[2].height), buttonnum[2]);
}else if(pagenum==4){
	if(savedata[13]==1)GUI.Label(new Rect(pos[9].x+loadtxt_x,pos[9].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[9].height+loadtxt_h),savetext[0],fstyle);
	if(savedata[14]==1)GUI.Label(new Rect(pos[10].x+loadtxt_x,pos[10].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[10].height+loadtxt_h),savetext[1],fstyle);
	if(savedata[15]==1)GUI.Label(new Rect(pos[11].x+loadtxt_x,pos[11].y+loadtxt_y,t2d[11].width+loadtxt_w,t2d[11].height+loadtxt_h),savetext[2],fstyle);
	if(savedata[16]==1)GUI.Label(new Rect(pos[12].x+loadtxt_x,pos[12].y+loadtxt_y,t2d[12].width+loadtxt_w,t2d[12].height+loadtxt_h),savetext[3],fstyle);
	// Pages 4 and 5 use pairs in all four boxes, printing 13 to 16 and 17 to 20.
	GUI.DrawTexture(new Rect(numpos[4].x,numpos[4].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[5].x,numpos[5].y,buttonnum[3].width,buttonnum[3].height), buttonnum[3]);
	GUI.DrawTexture(new Rect(numpos[6].x,numpos[6].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[7].x,numpos[7].y,buttonnum[4].width,buttonnum[4].height), buttonnum[4]);
	GUI.DrawTexture(new Rect(numpos[8].x,numpos[8].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[9].x,numpos[9].y,buttonnum[5].width,buttonnum[5].height), buttonnum[5]);
	GUI.DrawTexture(new Rect(numpos[10].x,numpos[10].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[11].x,numpos[11].y,buttonnum[6].width,buttonnum[6].height), buttonnum[6]);
}else if(pagenum==5){
	if(savedata[17]==1)GUI.Label(new Rect(pos[9].x+loadtxt_x,pos[9].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[9].height+loadtxt_h),savetext[0],fstyle);
	if(savedata[18]==1)GUI.Label(new Rect(pos[10].x+loadtxt_x,pos[10].y+loadtxt_y,t2d[10].width+loadtxt_w,t2d[10].height+loadtxt_h),savetext[1],fstyle);
	if(savedata[19]==1)GUI.Label(new Rect(pos[11].x+loadtxt_x,pos[11].y+loadtxt_y,t2d[11].width+loadtxt_w,t2d[11].height+loadtxt_h),savetext[2],fstyle);
	if(savedata[20]==1)GUI.Label(new Rect(pos[12].x+loadtxt_x,pos[12].y+loadtxt_y,t2d[12].width+loadtxt_w,t2d[12].height+loadtxt_h),savetext[3],fstyle);
	GUI.DrawTexture(new Rect(numpos[4].x,numpos[4].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[5].x,numpos[5].y,buttonnum[7].width,buttonnum[7].height), buttonnum[7]);
	GUI.DrawTexture(new Rect(numpos[6].x,numpos[6].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[7].x,numpos[7].y,buttonnum[8].width,buttonnum[8].height), buttonnum[8]);
	GUI.DrawTexture(new Rect(numpos[8].x,numpos[8].y,buttonnum[1].width,buttonnum[1].height), buttonnum[1]);
	GUI.DrawTexture(new Rect(numpos[9].x,numpos[9].y,buttonnum[9].width,buttonnum[9].height), buttonnum[9]);
	GUI.DrawTexture(new Rect(numpos[10].x,numpos[10].y,buttonnum[2].width,buttonnum[2].height), buttonnum[2]);
	GUI.DrawTexture(new Rect(numpos[11].x,numpos[11].y,buttonnum[0].width,buttonnum[0].height), buttonnum[0]);
}

	//画面移行時は表示させない
	if(blsw) {
	// Drawn last so it covers everything else this pass drew.
	GUI.DrawTexture(new Rect(winaspx,winaspy,bgblack.width,bgblack.height), bgblack);
	}
// Runs after all the buttons, so GUI.tooltip holds the hovered button's index.
HoverChack();
}
#endregion

#region HoverChk ( Event Light )
/// <summary>
/// Swaps button images between normal and _on as the pointer moves, using GUI.tooltip, which holds
/// the tooltip of the hovered control. Images change on hover only in phase 3. Once the pointer has
/// been off every button for 0.3 s, all highlights are reset, and that reset then repeats every
/// second.
/// </summary>
void HoverChack(){
string chkpos = GUI.tooltip;

	if(chkpos !=string.Empty){
		//マウスが上にあるのを確認したら初期化
		timecount =0.3f;
		// nowflg is rebuilt from the single tooltip on each pass, so at most one of these flags is
		// 1.
		if(typenum ==3){
			//ボタン入力で処理をする...

			//置いてあるとこ確認
			if(chkpos == "1")nowflg[1]=1;else nowflg[1]=0;
			if(chkpos == "2")nowflg[2]=1;else nowflg[2]=0;
			if(chkpos == "3")nowflg[3]=1;else nowflg[3]=0;
			if(chkpos == "4")nowflg[4]=1;else nowflg[4]=0;
			if(chkpos == "5")nowflg[5]=1;else nowflg[5]=0;
			if(chkpos == "6")nowflg[6]=1;else nowflg[6]=0;
			if(chkpos == "7")nowflg[7]=1;else nowflg[7]=0;
			if(chkpos == "8")nowflg[8]=1;else nowflg[8]=0;
			if(chkpos == "13")nowflg[13]=1;else nowflg[13]=0;
			if(chkpos == "14")nowflg[14]=1;else nowflg[14]=0;
			if(chkpos == "15")nowflg[15]=1;else nowflg[15]=0;
			if(chkpos == "16")nowflg[16]=1;else nowflg[16]=0;
			if(chkpos == "17")nowflg[17]=1;else nowflg[17]=0;

			if(chkpos == "9")nowflg[9]=1;else nowflg[9]=0;
			if(chkpos == "10")nowflg[10]=1;else nowflg[10]=0;
			if(chkpos == "11")nowflg[11]=1;else nowflg[11]=0;
			if(chkpos == "12")nowflg[12]=1;else nowflg[12]=0;

			//マウスが置いてある処だけ画像を差し替える

		int checksnd = 0;
		// When a flag has changed, didflg is updated, the image for the new state is set, and
		// checksnd asks for the hover sound. For a button the pointer just left, this restores the
		// normal image.
		if(nowflg[1]!=didflg[1]){checksnd = 1;didflg[1]=nowflg[1]; if(chkpos=="1")t2d[1]= LoadTexture2D("saveloadimage",btn_start_on);else t2d[1]=LoadTexture2D("saveloadimage",btn_start);}
		if(nowflg[2]!=didflg[2]){checksnd = 1;didflg[2]=nowflg[2]; if(chkpos=="2") t2d[2]=LoadTexture2D("saveloadimage",btn_save_on);else t2d[2]=LoadTexture2D("saveloadimage",btn_save);}
		if(nowflg[3]!=didflg[3]){checksnd = 1;didflg[3]=nowflg[3]; if(chkpos =="3")t2d[3]=LoadTexture2D("saveloadimage",btn_back_on);else t2d[3]=LoadTexture2D("saveloadimage",btn_back);}
		// The current page's tab is skipped, so it keeps its highlight.
		if(pagenum!=1){if(nowflg[4]!=didflg[4]){checksnd = 1;didflg[4]=nowflg[4]; if(chkpos=="4")t2d[4]=LoadTexture2D("saveloadimage",pbtn_sel_on[0]);else t2d[4]=LoadTexture2D("saveloadimage",pbtn_sel[0]);}}
		if(pagenum!=2){if(nowflg[5]!=didflg[5]){checksnd = 1;didflg[5]=nowflg[5]; if(chkpos=="5")t2d[5]=LoadTexture2D("saveloadimage",pbtn_sel_on[1]);else t2d[5]=LoadTexture2D("saveloadimage",pbtn_sel[1]);}}
		if(pagenum!=3){if(nowflg[6]!=didflg[6]){checksnd = 1;didflg[6]=nowflg[6]; if(chkpos=="6")t2d[6]=LoadTexture2D("saveloadimage",pbtn_sel_on[2]);else t2d[6]=LoadTexture2D("saveloadimage",pbtn_sel[2]);}}
		if(pagenum!=4){if(nowflg[7]!=didflg[7]){checksnd = 1;didflg[7]=nowflg[7]; if(chkpos=="7")t2d[7]=LoadTexture2D("saveloadimage",pbtn_sel_on[3]);else t2d[7]=LoadTexture2D("saveloadimage",pbtn_sel[3]);}}
		if(pagenum!=5){if(nowflg[8]!=didflg[8]){checksnd = 1;didflg[8]=nowflg[8]; if(chkpos=="8")t2d[8]=LoadTexture2D("saveloadimage",pbtn_sel_on[4]);else t2d[8]=LoadTexture2D("saveloadimage",pbtn_sel[4]);}}

		// didflg 9 to 12 are never set to 1 here, so the frame moves to whichever box is hovered
		// on each pass.
		if(nowflg[9]!=didflg[9]){pos[17].x =287+winaspx;pos[17].y =123+winaspy;}
		if(nowflg[10]!=didflg[10]){pos[17].x =287+winaspx;pos[17].y =243+winaspy;}
		if(nowflg[11]!=didflg[11]){pos[17].x =287+winaspx;pos[17].y =363+winaspy;}
		if(nowflg[12]!=didflg[12]){pos[17].x =287+winaspx;pos[17].y =483+winaspy;}

		//----------------

		if(checksnd==1)CreateSeScript.instanse.LoadSE("sys_over");

		//----------------
		}
	}else{
	// Nothing is hovered. timecount was 0.3 at the last hover, so the reset below runs 0.3 s after
	// the pointer leaves and then once per second.
	timecount -= Time.deltaTime;
		//マウス表示部分から一個でも外れた時処置再開してひ時間測る
		if(timecount <0){
		timecount=1;
			// Restores any highlighted start, save, back or tab image, while the current page's
			// tab keeps its highlight.
			if(didflg[1]==1){nowflg[1]=0;didflg[1]=0;t2d[1]=LoadTexture2D("saveloadimage",btn_start);}
			if(didflg[2]==1){nowflg[2]=0;didflg[2]=0;t2d[2]=LoadTexture2D("saveloadimage",btn_save);}
			if(didflg[3]==1){nowflg[3]=0;didflg[3]=0;t2d[3]=LoadTexture2D("saveloadimage",btn_back);}
			if(pagenum!=1){if(didflg[4]==1){nowflg[4]=0;didflg[4]=0;t2d[4]=LoadTexture2D("saveloadimage",pbtn_sel[0]);}}
			if(pagenum!=2){if(didflg[5]==1){nowflg[5]=0;didflg[5]=0;t2d[5]=LoadTexture2D("saveloadimage",pbtn_sel[1]);}}
			if(pagenum!=3){if(didflg[6]==1){nowflg[6]=0;didflg[6]=0;t2d[6]=LoadTexture2D("saveloadimage",pbtn_sel[2]);}}
			if(pagenum!=4){if(didflg[7]==1){nowflg[7]=0;didflg[7]=0;t2d[7]=LoadTexture2D("saveloadimage",pbtn_sel[3]);}}
			if(pagenum!=5){if(didflg[8]==1){nowflg[8]=0;didflg[8]=0;t2d[8]=LoadTexture2D("saveloadimage",pbtn_sel[4]);}}
			if(didflg[9]==1){nowflg[9]=0;didflg[9]=0;}
			if(didflg[10]==1){nowflg[10]=0;didflg[10]=0;}
			if(didflg[11]==1){nowflg[11]=0;didflg[11]=0;}
			if(didflg[12]==1){nowflg[12]=0;didflg[12]=0;}
			// didflg 9 to 12 are always 0 at this point, so the frame is parked at 2000,2000 on
			// every reset.
			if(didflg[9]==0&&didflg[10]==0&&didflg[11]==0&&didflg[12
				]==0){
			pos[17].x =2000;
			pos[17].y =2000;
			}
		}
	}
}
#endregion

//Esc has been pressed
public void PushEsc(){
	// From the game, save or CMap1 scenes, Escape acts like the back button (acmv 3); otherwise it
	// goes to the title (acmv 5). blsw covers the screen at once, and Update acts on the next
	// frame.
	if(GameFrom == "GameMain"||GameFrom == "SaveScene"||GameFrom.Equals("CMap1")){
		typenum=4;
		acmv=3;
		blsw = true;
	} else {
		blsw =true;
		typenum=4;
		acmv=5;
	}
}

/// <summary>
/// Returns to phase 3 with no box pending and the start button image back to normal, undoing what a
/// start button click set.
/// </summary>
public void InfoReset(){
	typenum=3;
	thouchbox=0;
	t2d[1]=LoadTexture2D("saveloadimage",btn_start);
}
/// <summary>
/// Counterpart of the LogDoLoad hand-off in Update. It uses the will_loadnum that Update set.
/// </summary>
public void InfoDoLoad(){
	//スクリーン遷移はLoadActiveでこれまでの処置を行ってからフェードアウトを開始する
	LoadActive();
}

//Change BG
public void ChangeBG(string file_name){
	// Replaces the background with a PNG from bgimage. OnGUI draws it at its own size from the
	// offset corner.
	t2d[0] = LoadTexture2D("bgimage",file_name);
}


#region  LoadsystemRead ( Read System File )
private void LoadsystemRead(){
//データの読み込み

FileInfo loadsys = new FileInfo(Application.dataPath+"/../../GameMaterial/system/saveload");
StreamReader sr;
try {
sr = new StreamReader(loadsys.OpenRead(),Encoding.UTF8);
		// Blank lines, including the extra ones from \r\n pairs, are dropped, so the line numbers
		// used below count only non-empty lines.
		loadsystem= sr.ReadToEnd().Split(new char[]{'\r','\n'},System.StringSplitOptions.RemoveEmptyEntries);
	sr.Close();
} catch (FileNotFoundException) {
// Only a missing file is caught. loadsystem then stays null, and the loop below throws.
Debug.Log("ファイルが見つかりません。");
}

string[] sys_string;
for(int i=0;i<loadsystem.Length;i++){
	// Splitting on both ' ' and '=' makes "key=value" and "key = value" give the same tokens.
	sys_string =loadsystem[i].Split(new char[]{' ','='},System.StringSplitOptions.RemoveEmptyEntries);
	//0=wall_save/1=wall_load/2=Save/3=Load/4=start/5=back/6～=pageN
	if(i==0){
		wall_save = sys_string[0];
	}else if(i==1){
		wall_load = sys_string[0];
	}else if(i==2){
		btn_save = sys_string[0];
		btn_save_on = sys_string[1];
	}else if(i==3){
		btn_load = sys_string[0];
		btn_load_on = sys_string[1];
	}else if(i==4){
		btn_start= sys_string[0];
		btn_start_on = sys_string[1];
	}else if(i==5){
		btn_back= sys_string[0];
		btn_back_on = sys_string[1];
	}else if(sys_string[0]=="page1"){
		// Keyed lines are matched only after the first six. A key that matches none of them is
		// ignored.
		pbtn_sel[0]=sys_string[1];
		pbtn_sel_on[0]=sys_string[2];
	}else if(sys_string[0]=="page2"){
		pbtn_sel[1]=sys_string[1];
		pbtn_sel_on[1]=sys_string[2];
	}else if(sys_string[0]=="page3"){
		pbtn_sel[2]=sys_string[1];
		pbtn_sel_on[2]=sys_string[2];
	}else if(sys_string[0]=="page4"){
		pbtn_sel[3]=sys_string[1];
		pbtn_sel_on[3]=sys_string[2];
	}else if(sys_string[0]=="page5"){
		pbtn_sel[4]=sys_string[1];
		pbtn_sel_on[4]=sys_string[2];
	}else if(sys_string[0]=="page6"){
		pbtn_sel[5]=sys_string[1];
		pbtn_sel_on[5]=sys_string[2];
	}else if(sys_string[0]=="page7"){
		pbtn_sel[6]=sys_string[1];
		pbtn_sel_on[6]=sys_string[2];
	}else if(sys_string[0]=="page8"){
		pbtn_sel[7]=sys_string[1];
		pbtn_sel_on[7]=sys_string[2];
	}else if(sys_string[0]=="page9"){
		pbtn_sel[8]=sys_string[1];
		pbtn_sel_on[8]=sys_string[2];
	}else if(sys_string[0]=="page10"){
		pbtn_sel[9]=sys_string[1];
		pbtn_sel_on[9]=sys_string[2];
	}else if(sys_string[0]=="sam_bg"){
		sl_sam_bg = sys_string[1];
	}else if(sys_string[0]=="hide"){
		sl_hide = sys_string[1];
	}else if (sys_string[0] == "waku") {
		sl_waku = sys_string[1];
	}else if(sys_string[0]=="num0"){
		number_0= sys_string[1];
	}else if(sys_string[0]=="num1"){
		number_1= sys_string[1];
	}else if(sys_string[0]=="num2"){
		number_2= sys_string[1];
	}else if(sys_string[0]=="num3"){
		number_3= sys_string[1];
	}else if(sys_string[0]=="num4"){
		number_4= sys_string[1];
	}else if(sys_string[0]=="num5"){
		number_5= sys_string[1];
	}else if(sys_string[0]=="num6"){
		number_6= sys_string[1];
	}else if(sys_string[0]=="num7"){
		number_7= sys_string[1];
	}else if(sys_string[0]=="num8"){
		number_8= sys_string[1];
	}else if(sys_string[0]=="num9"){
		number_9= sys_string[1];
			}
		}
	}
#endregion

#region  バイナリデータ化された物を圧縮データ化をとかず使用する方法

/// <summary>
/// Reads the whole file into memory. A missing file throws FileNotFoundException to the caller.
/// </summary>
private byte[] LoadBytes(string path)
{
    FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
    BinaryReader bin = new BinaryReader(fs);
    // The stream length is cast to int, so only files up to int.MaxValue bytes fit.
    byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
    bin.Close();
    return result;
}

/// <summary>
/// Loads GameMaterial/folder/file.png relative to two levels above Application.dataPath. Each call
/// creates a new texture, so hover swaps do not reuse the earlier objects.
/// </summary>
public Texture2D LoadTexture2D(string folder_name , string file_name)
{
	Texture2D texture2D= new Texture2D(0, 0);

	// LoadImage resizes the 0x0 texture to the PNG's dimensions, which is why draws can use its
	// width and height as the on-screen size.
	texture2D.LoadImage(LoadBytes(Application.dataPath+"/../../GameMaterial/"+folder_name+"/"+file_name+".png"));

		return texture2D;
}
#endregion

#region LoadSaveData ( Load Save Info )

/// <summary>
/// Returns the summary shown in a slot box: the 13th non-empty line of the save text file, with [r]
/// turned into spaces and the "nowtext " prefix removed. For example, "nowtext Hello[r]there"
/// becomes "Hello there".
/// </summary>
private static string LoadSaveData(string pas)
{
	//テキストファイルをUTF-8で読み込む
	FileInfo savetex= new FileInfo(Application.dataPath+"/../../GameMaterial/SaveData/"+pas);
	StreamReader sr;
	try {
	sr = new StreamReader(savetex.OpenRead(),Encoding.UTF8);
		//改行で区切る
		texts= sr.ReadToEnd().Split(new char[]{'\r','\n'},System.StringSplitOptions.RemoveEmptyEntries);
	sr.Close();

	} catch(FileNotFoundException) {
	// A missing file leaves texts as it was, so the line below reads the previous file's lines, or
	// throws on a null array on the first call.
	Debug.Log("シナリオファイルが見つかりません。");
	}

	// A file with fewer than 13 non-empty lines throws IndexOutOfRangeException here.
	string text = texts[12];
	text = text.Replace("[r]"," ");
	text = text.Replace("nowtext ",string.Empty);

	return text;
}
#endregion
}
