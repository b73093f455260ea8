/*
 * Shows a character image on a UI canvas as a body layer plus a blinking face layer, fading it in,
 * cross-fading from the image shown before, and fading it out on hide. ShowFGImage or ShowAFGImage
 * loads textures into t2d, SetPostion places them by the object's tag, and ShowLoadedImage builds
 * sprites and starts a 0.5 s fade in feedtimer. Update then drives the fade, the blink cycle, any
 * MoveAction motion through ActionActiv, and full-screen resolution changes. Start must run before
 * any show call, since it sizes t2d and e_sprite and registers the instance in a static slot
 * chosen by tag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Sprite画像を画面中央に表示するスクリプト
/// </summary>

public class Sprite2DTestScript : MonoBehaviour {
	//////////////////////////////////////////////////
	// 00.メンバー変数
	//////////////////////////////////////////////////
	// 各キャラの表情目パチ数
	[Header("■目パチ数")]
	public int eye_num = 3;
	// 表情の座標をツールで指定する為の変数
	[Header("■体と表情のイメージレイヤー")]
	public Image sr_body;
	/// <summary>
	/// sr_ images and their rc_ transforms hold the image being shown; er_ images and ec_
	/// transforms hold a copy of the outgoing image while it fades out under the new one.
	/// </summary>
	public Image sr_face;
	public RectTransform rc_body;
	public RectTransform rc_face;
	public Image er_body;
	public Image er_face;
	public RectTransform ec_body;
	public RectTransform ec_face;
	public Image bg_trans;
	// 表情の座標
	[Header("■表情の座標")]
	public Vector2 face_pos = new Vector2(256 , 139);
	/// <summary>
	/// Reset to zero on each show; placement is computed into pos instead.
	/// </summary>
	[Header("■体の位置を調整するなら")]
	public Vector2 base_pos = new Vector2( 0f, 0f );
	// どっちを使って表示するか
	bool MePaTi;

	// 体のテクスチャと表情（目パチ）のテクスチャ
	[Header("■体のテクスチャと表情(目パチ)のテクスチャ")]
	public Texture2D[] t2d;

	// 体と表情（目パチ）のスプライト
    [Header("■目パチのスプライト")]
	public Sprite[] e_sprite;
	/// <summary>
	/// Base layer position from SetPostion, recomputed with the motion offset by ActionActiv every
	/// frame a motion runs.
	/// </summary>
	Vector2 pos;
	// アクション関係
	float actiontimer;
	/// <summary>
	/// actiontype picks a curve in ActionActiv; Act is the offset it adds to pos; Lstname is the
	/// fileName of the last ShowFGImage call.
	/// </summary>
	int actiontype;
	Vector2 Act = new Vector2( 0, 0 );
	string Lstname = string.Empty;
	// キャラの時直前登場してたら0.5秒で上書きする感じに出来るように
	float feedtimer;
	// このスクリプトを使ってるオブジェクトのタグが入ってるstatic変数
	// 現在画面に出ている立ち絵を取得したい時使って下さい
	public static Sprite2DTestScript instanseC;
	/// <summary>
	/// One slot per tag, filled in Start; if two objects share a tag, the one whose Start runs last
	/// stays in the slot.
	/// </summary>
	public static Sprite2DTestScript instanseLL;
	public static Sprite2DTestScript instanseRR;
	public static Sprite2DTestScript instanseL;
	public static Sprite2DTestScript instanseR;
	public static Sprite2DTestScript instanse4L;
	public static Sprite2DTestScript instanse4R;
	public static Sprite2DTestScript instanseF;
	public static Sprite2DTestScript instanseLLL;
	public static Sprite2DTestScript instanseRRR;
	// やあ…直前登場してたら早く表示するのに使います
	bool charaequal;
	// 目パチ
	int eye;
	/// <summary>
	/// Time in seconds until the next blink step, measured from oldTime on the unscaled real-time
	/// clock.
	/// </summary>
	float INTERVAL = 0.5f;
	float oldTime;
	// フルスクリーンかどうかの判定に使います
	bool oldFscreen;
	// スプライトがそんけん入ったらそれを1として表示していいよ宣言
	bool on_load;
	[Header("■ヘッダー名(ここなら日本語が使えるっ！)")]
	public int hugu;
	[Space(10f)]
	public int aaa;
	/////////////////////////////////////////////////////////////
	// スプライトを入れたりして5回ＦＧ表示したらメモリリリースの命令出して初期化
	int MemoryResetCount;
	/////////////////////////////////////////////////////////////
	//細い幅出ちゃうのをどうにかやろうとしたけど変化なし
	float winaspx;
	/// <summary>
	/// Margins in pixels beside the 1280x720 area in full screen; set by Awake and ChackFullScreen.
	/// </summary>
	float winaspy;

	//////////////////////////////////////////////////
	// 01.メソッド
	//////////////////////////////////////////////////
	//バイナリファイル読み込みメソッド
	byte[] LoadBytes( string path ){
		// Reads the file's whole length in one call and returns it as a byte array.
		FileStream fs = new FileStream( path, System.IO.FileMode.Open, System.IO.FileAccess.Read );
		BinaryReader bin = new BinaryReader( fs );
		byte[] data = bin.ReadBytes( (int)bin.BaseStream.Length );
		bin.Close();
		return data;
	}

	//またまた細いのに変わる問題に便乗
	void Awake(){
		// Records the starting mode so ChackFullScreen reacts only to later changes, and computes
		// the margin without changing the resolution.
		oldFscreen = Screen.fullScreen;
		if ( Screen.fullScreen ){
			// True when the display is taller than 16:9. For 1280x1024, fix_h = 1280*1024/1280 =
			// 1024, so winaspy = (1024-720)/2 = 152.
			if ( Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
				float fix_w = 1280 * Screen.currentResolution.height;
				float fix_h = fix_w / Screen.currentResolution.width;
				winaspy = ( fix_h - 720 ) / 2;
			}
			else {
				// Wider than 16:9. For 2560x1080, fix_w = 720*2560/1080 ≈ 1706.7, so winaspx ≈
				// 213.3.
				float fix_h = 720 * Screen.currentResolution.width;
				float fix_w = fix_h / Screen.currentResolution.height;
				winaspx = ( fix_w - 1280 ) / 2;
			}
		}
	}

	void Start () {
		//static 変数に入れておきます 
		if( gameObject.tag == "charaC" ){ instanseC = this; }
		else if( gameObject.tag == "charaLL" ){ instanseLL = this; }
		else if( gameObject.tag == "charaRR" ){ instanseRR = this; }
		else if( gameObject.tag == "charaL" ){ instanseL = this; }
		else if( gameObject.tag == "charaR" ){ instanseR = this; }
		else if( gameObject.tag == "charaF" ){ instanseF = this; }
		else if( gameObject.tag == "chara4R" ){ instanse4R = this; }
		else if( gameObject.tag == "chara4L" ){ instanse4L = this; }
		else if( gameObject.tag == "charaRRR" ){ instanseRRR = this; }
		else if( gameObject.tag == "charaLLL" ){ instanseLLL = this; }

		// 配列の初期化開始
		t2d = new Texture2D[ ( eye_num + 1 ) ]; 
		// t2d holds the body at index 0 and one face frame per blink state after it, so it is one
		// longer than e_sprite. The show methods write t2d[3] and Update reads e_sprite[2], so
		// eye_num must be at least 3.
		e_sprite = new Sprite[ eye_num ];

		for( int i = 0; i < t2d.Length; i++ ) {
			t2d[ i ] = new Texture2D( 0, 0 );
		}
		for( int i = 0; i < e_sprite.Length; i++ ) { e_sprite[ i ] = new Sprite(); }
		 // 配列の初期化終了

		// 未表示状態
		sr_face.gameObject.SetActive( false );
		// Layers stay hidden until a show call activates them.
		sr_body.gameObject.SetActive( false );
		bg_trans.gameObject.SetActive( false );
  }

	/// <summary>
	/// Per-frame driver; the fade runs on Time.deltaTime, blinking on realtimeSinceStartup.
	/// </summary>
	void Update() {

		// クリック処理 一回で画像を最後まで表示する
		if ( CreateMessageWindowGUIScript.instanse.show_skip || Input.GetMouseButtonDown( 0 ) || Sprite2DBGImageScript.chenge_bg_prosses != 0 ) {
			// A skip sets the timer to -1, so the fade branch below sees a negative value at once
			// and jumps to its end state.
			if( feedtimer != 0 ){
				feedtimer = -1;
			}
		}
		// 画像を読み込んだら目パチ処理始動
		if( on_load ){
			// 目パチ判定処理
			float time = Time.realtimeSinceStartup - oldTime;
			// Blink cycle: frame 0 for INTERVAL, then frames 1 and 2 for 0.1 s each, back to 0.
			if ( time >= INTERVAL ) {
				// まばたき
				if( eye == 0 ){
					eye = 1;
					oldTime = Time.realtimeSinceStartup;
					INTERVAL = 0.1f;
				}else if( eye == 1 ){
					eye = 2;
					oldTime = Time.realtimeSinceStartup;
					INTERVAL = 0.1f;
				}else if( eye == 2 ){
					eye = 0;
					oldTime = Time.realtimeSinceStartup;
					// Random.Range(0, 10) gives 0 to 9, so 7 rolls in 10 wait 1.0 to 2.5 s and the
					// other 3 give a quick second blink after 0.1 s.
					int roll = Random.Range( 0, 10 );
					if( roll<7 ){
						INTERVAL = Random.Range( 1.0f, 2.5f );

					}else{
						INTERVAL = 0.1f;

					}
				}
				
				sr_face.sprite = e_sprite[ eye ];

			}


			////////////////////////////////////////////
			// 後から出て、時間経過でそのまま表示状態になる処理
			if( feedtimer != 0 ){
				// Fade-in runs from 0.5 down to 0; the end state is the new image fully opaque and
				// the er_ copy hidden.
				feedtimer = feedtimer - Time.deltaTime;
				if( feedtimer < 0 ){
					feedtimer = 0;
					Color facecolor = sr_face.GetComponent<Image>().color;
					facecolor.a = 1f;
					sr_face.GetComponent<Image>().color = facecolor;

					Color bodycolor = sr_body.GetComponent<Image>().color;
					bodycolor.a = 1f;
					sr_body.GetComponent<Image>().color = bodycolor;
					sr_body.gameObject.SetActive( true );
					er_face.gameObject.SetActive( false );
					er_body.gameObject.SetActive( false );
				}
				else{
					//同じキャラ画像で直前表示字の上書き演出の時
					if( charaequal ){
						float inalpha = 0;
						// 透明度を上げて表示する。
						if( feedtimer > 0.25 ){
							// With f = feedtimer, the new image's alpha is 2 - 4f above 0.25, so 0
							// at f = 0.5 and 1 at f = 0.25.
							inalpha = (float)( 0.5f - ( feedtimer * 2 - 0.5 ) );
						}else{ inalpha = 0.5f; }
						inalpha = inalpha * 2;
						Color facecolor = sr_face.GetComponent<Image>().color;
						facecolor.a = inalpha;
						sr_face.GetComponent<Image>().color = facecolor;
						Color bodycolor = sr_body.GetComponent<Image>().color;
						bodycolor.a = inalpha;
						sr_body.GetComponent<Image>().color = bodycolor;

						// 透明度を下げて表示する。
						float outalpha = 0;
						if( feedtimer < 0.25 ){
							// The old copy stays at alpha 1 until f = 0.25, then falls as 4f, e.g.
							// 0.4 at f = 0.1, so the two halves of the cross-fade do not overlap.
							outalpha = feedtimer * 2;
						}else{ outalpha = 0.5f; }
						outalpha = outalpha * 2;
						// 目パチも
						Color efacecolor = er_face.GetComponent<Image>().color;
						efacecolor.a = outalpha;
						er_face.GetComponent<Image>().color = efacecolor;
						Color ebodycolor = er_body.GetComponent<Image>().color;
						ebodycolor.a = outalpha;
						er_body.GetComponent<Image>().color = ebodycolor;
					}


					else{
						float inalpha = 0;
						// 透明度を上げて表示する。
						if( feedtimer > 0.2 ){
							// Different image: alpha in is 1.66 - 3.32f above 0.2, so 0 at f = 0.5
							// and about 1 at f = 0.2.
							inalpha = (float)( 0.5f - ( feedtimer * 1.66f - 0.33 ) );
						}else{ inalpha = 0.5f; }
						inalpha = inalpha * 2;
						Color facecolor = sr_face.GetComponent<Image>().color;
						facecolor.a = inalpha;
						sr_face.GetComponent<Image>().color = facecolor;
						Color bodycolor = sr_body.GetComponent<Image>().color;
						bodycolor.a = inalpha;
						sr_body.GetComponent<Image>().color = bodycolor;

						// 透明度を下げて表示する。
						float outalpha = 0;
						// Alpha out is 3.32f below 0.3, about 1 at 0.3, so the old image starts
						// fading at 0.3 while the new one still fades in, overlapping between 0.3
						// and 0.2.
						if( feedtimer < 0.3 ){
							outalpha = feedtimer * 1.66f;
						}else{ outalpha = 0.5f; }
						outalpha = outalpha * 2;
						// 目パチも
						Color efacecolor = er_face.GetComponent<Image>().color;
						efacecolor.a = outalpha;
						er_face.GetComponent<Image>().color = efacecolor;
						Color ebodycolor = er_body.GetComponent<Image>().color;
						ebodycolor.a = outalpha;
						er_body.GetComponent<Image>().color = ebodycolor;
					}
				}
			}
		}
		else{
			//キャラクター立ち絵解除 0.5秒時間待ただけで解除
			if( feedtimer != 0 ){
				// Fade-out after HideFGImage: alpha is feedtimer*2, 1 at 0.5 down to 0, then all
				// four layers are deactivated.
				feedtimer = feedtimer - Time.deltaTime;
				if( feedtimer < 0 ){
					feedtimer = 0;
					sr_face.gameObject.SetActive( false );
					sr_body.gameObject.SetActive( false );
					er_face.gameObject.SetActive( false );
					er_body.gameObject.SetActive( false );
				}
				else{
					Color facecolor = sr_face.GetComponent<Image>().color;
					facecolor.a = feedtimer * 2;
					sr_face.GetComponent<Image>().color = facecolor;
					Color bodycolor = sr_body.GetComponent<Image>().color;
					bodycolor.a = feedtimer * 2;
					sr_body.GetComponent<Image>().color = bodycolor;
				}
			}
		}

		// Runs while a motion started by MoveAction is in progress; ActionActiv sets actiontimer
		// to 0 when its curve ends.
		if( actiontimer != 0 ){
			ActionActiv();
		}

		ChackFullScreen();
	}

	/// <summary>
	/// One channel weighted by each layer's own alpha.
	/// </summary>
	static float BlendSubpixel( float top, float bottom, float alphaTop, float alphaBottom ){
		return top * alphaTop + bottom * alphaBottom;
	}

	/// <summary>
	/// Sums both colors weighted by their alphas, and their alphas too, without clamping;
	/// (1,0,0,0.5) over (0,0,1,0.5) gives (0.5,0,0.5,1), and two opaque colors give alpha 2.
	/// </summary>
	public static Color AlphaBlend( Color top, Color bottom ){
		return new Color(
			BlendSubpixel( top.r, bottom.r, top.a, bottom.a ),
			BlendSubpixel( top.g, bottom.g, top.a, bottom.a ),
			BlendSubpixel( top.b, bottom.b, top.a, bottom.a ),
			top.a + bottom.a
		);
	}

	//またまた細いのに変わる問題に便乗 これは何とか直りました。フルスクリーン状態からウインドウ状態に
	//変更したとき
	void ChackFullScreen(){
		// Acts only on a change of mode, so the SetResolution calls below run once per switch.
		if( oldFscreen != Screen.fullScreen ){
			oldFscreen = Screen.fullScreen;

			if ( Screen.fullScreen ){
				if ( Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
					float fix_w = 1280 * Screen.currentResolution.height;
					float fix_h = fix_w / Screen.currentResolution.width;
					// Drops to windowed 1280x720 before going full screen at 1280 wide with height
					// scaled to the display's shape.
					Screen.SetResolution( 1280, 720, false );
					Screen.SetResolution( 1280, (int)fix_h, true );
					winaspy = ( fix_h - 720 ) / 2;
				}
				else {
					float fix_h = 720 * Screen.currentResolution.width;
					float fix_w = fix_h / Screen.currentResolution.height;
					Screen.SetResolution( 1280, 720, false );
					Screen.SetResolution( (int)fix_w, 720, true );
					winaspx = ( fix_w - 1280 ) / 2;
				}
			}
			else { 
				// Back in a window the game area is exactly 1280x720, so both margins are zero.
				Screen.SetResolution( 1280, 720, false );
				winaspx = 0;
				winaspy = 0;
			}
		}

	}
	//////////////////////////////////////////////////
	//05.通常表示メソッド
	//////////////////////////////////////////////////
	//画像表示 FG=キャラの立ち絵 BG=背景 それ以外を単体画像と言うことにしました。
	public void ShowFGImage( string fileName , string faceNum ){
		// A new image cancels any running motion, so the layers are placed without an offset.
		MePaTi = true;
		// 連続表示しても目パチする。
		on_load = true;
		//アクション中に消える時のとしの為に初期化
		actiontimer = 0;
		actiontype = 0;

		//直前の文字表示と同じだったら速く表示するのに使います
		//前はgameObject.tag＋fileNameで調べてましたが
		//fileNameはフォルダ名とファイル名が合わさったものなので
		//同じだったら同じ動きをするはず...たぶん多分


		//body情報が入ってたら目画像が
		// gameObject.activeSelf これでとれるのか知らんかったΣわ
		if( sr_body.transform.gameObject.activeSelf ){

			//位置細かい調整
			er_face.transform.gameObject.SetActive( true );
			// Only when an image is already visible: copies it into the er_ layers for the
			// cross-fade. This must come before t2d[0] is replaced below, or the copy would show
			// the new body.
			er_body.transform.gameObject.SetActive( true );
			er_face.GetComponent<Image>().sprite = e_sprite[( 0 )];
			er_body.GetComponent<Image>().sprite = Sprite.Create( t2d[( 0 )], new Rect( 0, 0, t2d[( 0 )].width, t2d[( 0 )].height ), new Vector2( 0.0f, 1.0f ), 1 );
			ec_body.sizeDelta = new Vector2( t2d[( 0 )].width, t2d[( 0 )].height );
			ec_face.sizeDelta = new Vector2( t2d[( 1 )].width, t2d[( 1 )].height );
			ec_body.transform.localPosition = new Vector3( 0 + pos.x, 0 + pos.y, 0f );
			ec_face.transform.localPosition = new Vector3( 0 - t2d[( 0 )].width + t2d[( 1 )].width + face_pos.x + pos.x, -face_pos.y + pos.y, 0f );
		}


		Debug.Log( "Ln=" + Lstname + " fn="+fileName );
		charaequal = false;
		// charaequal selects the faster cross-fade curve in Update; it is true only when fileName
		// matches the previous ShowFGImage call.
		if( Lstname == fileName ){ 
			charaequal = true;
		}
		Debug.Log( "charaequal=" + charaequal );
		Lstname = fileName;
		//本体
		string textname = fileName + "_a_" + faceNum;

		base_pos = new Vector2( 0f, 0f );
		face_pos = new Vector2( 0f, 0f );

		// fgimage フォルダからテクスチャを読み込む
		t2d[( 0 )] = FileLoad.LoadTexture2D( "fgimage", textname );
		// This path loads only a body; the face slots get empty textures so ShowLoadedImage can
		// still build every face sprite.
		t2d[( 1 )] = new Texture2D( 0, 0 );
		t2d[( 2 )] = new Texture2D( 0, 0 );
		t2d[( 3 )] = new Texture2D( 0, 0 );

		SetPostion();
		ShowLoadedImage();
	}

	// 読み込んだ体と目パチの画像を表示してフェードインする（ShowAFGImage と共通）
	void ShowLoadedImage(){
		// Shared tail of both show methods; expects t2d filled and pos set by SetPostion.
		sr_face.gameObject.SetActive( true );
		sr_body.gameObject.SetActive( true );
		sr_body.sprite = Sprite.Create( t2d[( 0 )], new Rect( 0, 0, t2d[( 0 )].width, t2d[( 0 )].height ), new Vector2( 0.0f, 1.0f ), 1 );
		for( int i = 0; i < e_sprite.Length; i++ ) {
			// Face frame i comes from t2d[i + 1]; sprites use a top-left pivot and 1 pixel per
			// unit.
			e_sprite[( i )] = Sprite.Create( t2d[( i + 1 )], new Rect( 0, 0, t2d[( i + 1 )].width, t2d[( i + 1 )].height ), new Vector2( 0.0f, 1.0f ), 1 );
		}
		sr_face.sprite = e_sprite[( 0 )];
		transform.localPosition = new Vector3( 0, 0, 0f );
		rc_body.sizeDelta = new Vector2( t2d[( 0 )].width, t2d[( 0 )].height );
		rc_face.sizeDelta = new Vector2( t2d[( 1 )].width, t2d[( 1 )].height );
		rc_body.transform.localPosition = new Vector3( 0 + pos.x, 0 + pos.y, 0f );
		// Face x is -bodyWidth + faceWidth + face_pos.x + pos.x, and y is pos.y - face_pos.y; with
		// body 400, face 100, face_pos (150,80) and pos (-80,240), the face goes to (-230,160).
		rc_face.transform.localPosition = new Vector3( 0 - t2d[( 0 )].width + t2d[( 1 )].width + face_pos.x + pos.x, -face_pos.y + pos.y, 0f );

		// ここから入ってくる処理
		feedtimer = 0.5f;

		// New layers start fully transparent and the er_ copy fully opaque; Update moves both
		// alphas over 0.5 s.
		Color facecolor = sr_face.GetComponent<Image>().color;
		facecolor.a = 0f;
		sr_face.GetComponent<Image>().color = facecolor;
		Color bodycolor = sr_body.GetComponent<Image>().color;
		bodycolor.a = 0f;
		sr_body.GetComponent<Image>().color = bodycolor;

		Color efacecolor = er_face.GetComponent<Image>().color;
		efacecolor.a = 1f;
		er_face.GetComponent<Image>().color = efacecolor;
		Color ebodycolor = er_body.GetComponent<Image>().color;
		ebodycolor.a = 1f;
		er_body.GetComponent<Image>().color = ebodycolor;
		// 無駄に奥から来る処理終了

		CreateMessageWindowGUIScript.instanse.Screenshotcap();
	}

	//画像表示 FG=キャラの立ち絵 BG=背景 それ以外を単体画像と言うことにしました。
	public void ShowAFGImage( string CharaName, string BodyName, string PosNum , string faceNum ){
		// ShowAFGImage leaves charaequal as the last ShowFGImage call set it.
		MePaTi = true;
		// 連続表示しても目パチする。
		on_load = true;
		//アクション中に消える時のとしの為に初期化
		actiontimer = 0;
		actiontype = 0;

		//本体
		string textname = CharaName + "_p" + PosNum + "_" + BodyName + "_a";
		//目のパチパチ用
		string faceid = textname + "_" + faceNum;

		base_pos = new Vector2( 0f, 0f );

		// The face offset file sits two folders above the data folder; its first two non-empty
		// lines are parsed as integer x and y.
		FileInfo fi = new FileInfo( Application.dataPath + "/../../GameMaterial/fgimage/" + CharaName + "/" + textname +"/" + "0.asd" );
		try{
			using( System.IO.StreamReader sr =
				new System.IO.StreamReader( fi.OpenRead(), System.Text.Encoding.UTF8 ) ){
				char[] delimiterChars = { '\r', '\n' };

				string[] strline2 = sr.ReadToEnd().Split( delimiterChars, System.StringSplitOptions.RemoveEmptyEntries );
				// Lines must be plain integers; int.Parse throws otherwise.
				face_pos = new Vector2( int.Parse( strline2[ 0 ] ), int.Parse( strline2[ 1 ] ) );
			}
		}
		catch( System.IO.FileNotFoundException )
		{
			// Only a missing file is caught; face_pos then keeps its previous value, as this
			// method does not reset it.
			Debug.Log( "asdファイルが見つかりません。" );
		}

		// fgimage フォルダからテクスチャを読み込む
		t2d[( 0 )] = FileLoad.LoadTexture2D( "fgimage/" + CharaName + "/" + textname, textname );
		t2d[( 1 )] = FileLoad.LoadTexture2D( "fgimage/" + CharaName + "/" + textname, faceid + "/" + 1 );
		t2d[( 2 )] = FileLoad.LoadTexture2D( "fgimage/" + CharaName + "/" + textname, faceid + "/" + 2 );
		t2d[( 3 )] = FileLoad.LoadTexture2D( "fgimage/" + CharaName + "/" + textname, faceid + "/" + 3 );

		SetPostion();
		ShowLoadedImage();
	}

	/// <summary>
	/// Paints the 20x20 block of pixels nearest texture origin of the body texture black; Apply
	/// uploads the change to the GPU.
	/// </summary>
	void test(){
		for( int i = 0;i < 20;i++ ) {
			for( int j = 0;j < 20;j++ ) {
				t2d[( 0 )].SetPixel( i, j, Color.black );
			}
		}
		t2d[( 0 )].Apply();
	}

	void SetPostion () {
		// Body top is placed so that height 600 gives pos.y = 240. Width is an int, so width / 2
		// truncates; for width 400, charaL gives 200 - 280 = -80 and charaLLL gives 640 - 200 -
		// 500 = -60.
		pos.y = -360 + t2d[( 0 )].height;
		// Tags with no case here, such as chara4L and chara4R, keep the previous pos.x.
		if( gameObject.tag == "charaC" ){ pos.x = t2d[( 0 )].width / 2; }
		else if( gameObject.tag == "charaLL" ){ pos.x = t2d[( 0 )].width / 2 - 400; }
		else if( gameObject.tag == "charaRR" ){ pos.x = t2d[( 0 )].width / 2 + 400; }
		else if( gameObject.tag == "charaR" ){ pos.x = t2d[( 0 )].width / 2 + 280; }
		else if( gameObject.tag == "charaL" ){ pos.x = t2d[( 0 )].width / 2 - 280; }
		else if( gameObject.tag == "charaLLL" ){ pos.x = 640 - t2d[( 0 )].width / 2 - 500; }
		else if( gameObject.tag == "charaRRR" ){ pos.x = 640 - t2d[( 0 )].width / 2 + 500; }
		else if( gameObject.tag == "charaF" ){ pos.x = 0; }

		// Counts placements; every sixth call resets the count and frees assets no longer
		// referenced.
		MemoryResetCount++;
		if( MemoryResetCount > 5 ) {
			MemoryResetCount = 0;
			Resources.UnloadUnusedAssets();
		}
	}
	//アクション
	public void MoveAction( string type ){
		// A non-zero start value makes Update call ActionActiv from the next frame.
		actiontimer = 0.01f;
		Act.x = 0; Act.y = 0;
		Debug.Log( "type=" + type );
		if( type == "mj" || type == "ジャンプ" ) { actiontype = 1; }
		else if( type == "mjj" || type == "ジャンプ2" ) { actiontype = 2; }
		else if( type == "mgt" || type == "ぐったり" ) { actiontype = 3; }
		else if( type == "mt" || type == "ツッコミ" ) { actiontype = 4; }
		else if( type == "mgb" || type == "動揺" ) { actiontype = 5; }
		else if( type == "mre" || type == "礼" ) { actiontype = 6; }
		else if( type == "myu" || type == "ゆらゆら" ) { actiontype = 7; }
		else if( type == "myuyu" || type == "ゆらゆらゆっくり" ) { actiontype = 8; }
		else if( type == "m_aaaa" || type == "aaaaaaa" ) { actiontype = 9; }
		else if( type == "mhu" || type == "ふわふわ" ) { actiontype = 10; }
		else if( type == "mpr" || type == "ぷるぷる" ) { actiontype = 11; }
		else if( type == "mprx" || type == "ぷるぷるたて" ) { actiontype = 12; }
		else if( type == "msre" || type == "下礼" ) { actiontype = 14; }
		else if( type == "mkoke" || type == "こける" ) { actiontype = 15; }
		else{ actiontype = 0; }
	}

	/// <summary>
	/// Each motion is a piecewise-linear offset over actiontimer that returns to 0 and then clears
	/// actiontimer and actiontype.
	/// </summary>
	void ActionActiv (){
		if( actiontimer != 0 ){
			actiontimer = actiontimer + Time.deltaTime;
		}
		if( actiontype == 1 ){
			if( actiontimer < 0.1 ){
				// Type 1: y goes from 0 to -30 at 0.1 s and back to 0 at 0.2 s; type 15 uses the
				// same curve.
				Act.y = -( 300 * actiontimer );
			}
			else if( actiontimer < 0.2 ){
				Act.y = -60 + 300 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 2 ){
			if( actiontimer < 0.1 ){
				Act.y = -( 300 * actiontimer );
			}
			else if( actiontimer < 0.2 ){
				Act.y = -60 + 300 * actiontimer;
			}
			else if( actiontimer < 0.3 ){
				// Type 2 repeats that dip: from 0 to -30 at 0.3 s and back to 0 at 0.4 s.
				Act.y = 60 - 300 * actiontimer;
			}
			else if( actiontimer < 0.4 ){
				Act.y = -120 + 300 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 3 ){
			if( actiontimer < 0.4 ){
				// Type 3 moves x to -6 at 0.4 s, +6 at 0.8 s and 0 at 1.2 s.
				Act.x = -( 15 * actiontimer );
			}
			else if( actiontimer < 0.8 ){
				Act.x = -18 + 30 * actiontimer;
			}
			else if( actiontimer < 1.2 ){
				Act.x = 18 - 15 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if( actiontype == 4 ){
			if( actiontimer < 0.1 ){
				Act.y = -( 200 * actiontimer );
			}
			else if( actiontimer < 0.2 ){
				Act.y = -40 + 200 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 5 ){
			if( actiontimer < 0.05 ){
				// Type 5: x reaches -15 at 0.05 s, +15 at 0.15 s and 0 at 0.2 s.
				Act.x = -( 300 * actiontimer );
			}
			else if( actiontimer < 0.15 ){
				Act.x = -30 + 300 * actiontimer;
			}
			else if( actiontimer < 0.2 ){
				Act.x = 60 - 300 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if( actiontype == 6 ){
			if( actiontimer < 0.4 ){
				// Type 6 raises y to 10 at 0.4 s and back to 0 at 0.8 s; type 14 mirrors it to
				// -10.
				Act.y = ( 25 * actiontimer );
			}
			else if( actiontimer < 0.8 ){
				Act.y = 20 - 25 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 7 ){
			if( actiontimer < 0.2 ){
				// Type 7: x to -15 at 0.2 s, +15 at 0.6 s and 0 at 0.8 s; type 8 is the same path
				// over 1.2 s.
				Act.x = -( 75 * actiontimer );
			}
			else if( actiontimer < 0.6 ){
				Act.x = -30 + 75 * actiontimer;
			}
			else if( actiontimer < 0.8 ){
				Act.x = 60 - 75 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if( actiontype == 8 ){
			if( actiontimer < 0.3 ){
				Act.x = -( 150 * actiontimer / 3 );
			}
			else if( actiontimer < 0.9 ){
				Act.x = -30 + 150 * actiontimer / 3;
			}
			else if( actiontimer < 1.2 ){
				Act.x = 60 - 150 * actiontimer / 3;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if( actiontype == 9 ){
			if( actiontimer < 0.8 ){
				Act.y = ( 125 * actiontimer );
			}
			else if( actiontimer < 1.6 ){
				// Type 9: y 0 to 100 at 0.8 s, to 0 at 1.6 s, to 100 at 2.4 s, then set to 0 on
				// the next frame.
				Act.y = 200 - 125 * actiontimer;
			}
			else if( actiontimer < 2.4 ){
				Act.y = -200 + 125 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 10 ){
			Debug.Log( "Ay=" + Act.y );
			// Type 10 dips y to -10 and back every 0.8 s, five times over 4 s.
			if( actiontimer < 0.4 ){
				Act.y = -( 25 * actiontimer );
			}
			else if( actiontimer < 0.8 ){
				Act.y = -20 + 25 * actiontimer;
			}
			else if( actiontimer < 1.2 ){
				Act.y = 20 - 25 * actiontimer;
			}
			else if( actiontimer < 1.6 ){
				Act.y = -40 + 25 * actiontimer;
			}
			else if( actiontimer < 2.0 ){
				Act.y = 40 - 25 * actiontimer;
			}
			else if( actiontimer < 2.4 ){
				Act.y = -60 + 25 * actiontimer;
			}
			else if( actiontimer < 2.8 ){
				Act.y = 60 - 25 * actiontimer;
			}
			else if( actiontimer < 3.2 ){
				Act.y = -80 + 25 * actiontimer;
			}
			else if( actiontimer < 3.6 ){
				Act.y = 80 - 25 * actiontimer;
			}
			else if( actiontimer < 4.0 ){
				Act.y = -100 + 25 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 11 ){
			if( actiontimer < 0.02 ){
				// Types 11 (x) and 12 (y) dip to -15 and back twice within 0.08 s.
				Act.x = -( 750 * actiontimer );
			}
			else if( actiontimer < 0.04 ){
				Act.x = -30 + 750 * actiontimer;
			}
			else if( actiontimer < 0.06 ){
				Act.x = 30 - 750 * actiontimer;
			}
			else if( actiontimer < 0.08 ){
				Act.x = -60 + 750 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if( actiontype == 12 ){
			if( actiontimer < 0.02 ){
				Act.y = -( 750 * actiontimer );
			}
			else if( actiontimer < 0.04 ){
				Act.y = -30 + 750 * actiontimer;
			}
			else if( actiontimer < 0.06 ){
				Act.y = 30 - 750 * actiontimer;
			}
			else if( actiontimer < 0.08 ){
				Act.y = -60 + 750 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 13 ){
			Debug.Log( "Ax=" + Act.x );
			Debug.Log( "Ay=" + Act.y );
		}
		else if( actiontype == 14 ){
			if( actiontimer < 0.4 ){
				Act.y = -25 * actiontimer;
			}
			else if( actiontimer < 0.8 ){
				Act.y = -20 + 25 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if( actiontype == 15 ){
			if( actiontimer < 0.1 ){
				Act.y = -( 300 * actiontimer );
			}
			else if( actiontimer < 0.2 ){
				Act.y = -60 + 300 * actiontimer;
			}
			else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		// Repeats SetPostion's placement without its unload counter, then adds Act so the offset
		// never builds up from frame to frame.
		pos.y = -360 + t2d[( 0 )].height;
		if( gameObject.tag == "charaC" ){ pos.x = t2d[( 0 )].width / 2; }
		else if( gameObject.tag == "charaLL" ){ pos.x = t2d[( 0 )].width / 2 - 400; }
		else if( gameObject.tag == "charaRR" ){ pos.x = t2d[( 0 )].width / 2 + 400; }
		else if( gameObject.tag == "charaR" ){ pos.x = t2d[( 0 )].width / 2 + 280; }
		else if( gameObject.tag == "charaL" ){ pos.x = t2d[( 0 )].width / 2 - 280; }
		else if( gameObject.tag == "charaLLL" ){ pos.x = 640 - t2d[( 0 )].width / 2 - 500; }
		else if( gameObject.tag == "charaRRR" ){ pos.x = 640 - t2d[( 0 )].width / 2 + 500; }
		else if( gameObject.tag == "charaF" ){ pos.x = 0; }
		pos.x = pos.x + Act.x;
		pos.y = pos.y + Act.y;
		rc_body.transform.localPosition = new Vector3( 0 + pos.x, 0 + pos.y, 0f );
		rc_face.transform.localPosition = new Vector3( 0 - t2d[( 0 )].width + t2d[( 1 )].width + face_pos.x + pos.x, -face_pos.y + pos.y, 0f );
		Debug.Log( "Ax=" + Act.x );
		Debug.Log( "Ay=" + Act.y );
	}

	//////////////////////////////////////////////////
	//06.表示終了メソッド
	//////////////////////////////////////////////////
	public void HideFGImage () {
		// Update reads this flag next frame and fades from alpha 1 to 0 over 0.5 s, then hides the
		// layers.
		on_load = false;
		feedtimer = 0.5f;
	}

	void OnGUI() {
		// Sets the draw order for this script's immediate-mode GUI; a lower depth is drawn on top.
		GUI.depth = 3;
	}
}
