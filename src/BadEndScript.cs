/*
 * Shows the bad-ending image with a fullscreen letterbox offset, then goes back to the title
 * scene. Awake works out the offset and Start loads the image. Update moves a timer through a
 * wait, an optional skip and a single fade-out. OnGUI draws the image and, once the fade has
 * finished, a black cover.
 */
using UnityEngine;
using MyClasses;

public class BadEndScript : MonoBehaviour {
	
private float timer;
private Texture2D t2d;
private Texture2D bgblack;
private bool blsw;
private bool endskip;
private string bgmname;
private string[] soundname;
private int titlenum;
private float countnum;
private float vol;
private Texture2D last;
private bool endsw;
private int EndingFirst;
private int cfwcnt;
private float feedcnt;
private bool oldFscreen;
private string[] system;
private int bgnum;
private float winaspx;
private float winaspy;	
	
private int typenum = 1;
private int size = 21; 

	
//テキストエリア
private GUIStyle gstyle = new GUIStyle(); 
	
private string lebelname = string.Empty; 				//遷移先の名前
private float acrosstimer = 0.1f;	//遷移間隔
	
	private float Intervaltime = 4f;
	
	string[] edname = new string[100];

void Awake(){

		//全画面サイズのウィンドウサイズ補正
		if(Screen.fullScreen)
			{

			oldFscreen = Screen.fullScreen;

			// A screen taller than 16:9 gets a vertical offset. For 1280x1024, 1024*16 > 1280*9,
			// so fix_h = 1280*1024/1280 = 1024 and winaspy = (1024-720)/2 = 152. At exactly 16:9
			// the else branch runs and the offset is 0.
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
	
	//黒画面をフェードインし、背景を表示するメソッド
	void Start () 
	{
		

		//最初は画面を黒くしておく
		FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 0.1f);
		
		//バッドエンド
		t2d = FileLoad.LoadTexture2D("endingdata", "BadEnd");
		// This 1x1 black texture is stretched by DrawTexture to cover the whole screen.
		bgblack = new Texture2D(1,1);
		bgblack.SetPixel(0,0,new Color(0f,0f,0f,1f));
		bgblack.Apply();

		CreateSoundScript.instanse.StopSound();

	}//void Start()
	
	void Update () 
	{

		// Nothing happens before 4 s. From 4 to 6 s, Return or a left click jumps timer to 6. Past
		// 6, timer is set to 10 so the fade starts only once, and later frames land in the empty >
		// 10 branch.
		timer += Time.deltaTime;
		
		//処理終了
		if(timer > 10)
		{

		}else if(timer > 6)//画面遷移の前に、一度だけ実行される
		{
		//終わりましたフラグ
		timer = 10;
		//フェードで移動
		FadeInOutScript.StartAlphaFade(Color.black, false, 5.0f, 0.1f, () => {
		blsw = true;//目的は「GUIのブラックアウト」
		Application.LoadLevel("GameTitle");
		});
		}else if(timer > Intervaltime)
		{
		//クリックされたら遷移まで飛ばす
		if(Input.GetKeyDown(KeyCode.Return)||Input.GetMouseButtonDown(0)){
		// Setting exactly 6 still works, because the next frame's deltaTime pushes timer past 6.
		timer = 6;
		}

		}

		
	}//void Update()

	void OnGUI()
	{

		GUI.Label(new Rect(winaspx,winaspy,t2d.width, t2d.height), t2d, gstyle); 		
		if(blsw){
			// Covers the last frame with black once the fade callback has run, just before the
			// scene load.
			GUI.DrawTexture(new Rect(winaspx,winaspy,Screen.width,Screen.height), bgblack);
		}		
		
	}//void OnGUI()


	
}//class
