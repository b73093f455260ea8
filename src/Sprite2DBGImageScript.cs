/*
 * Shows the scene background as a UI Image sprite and layers effects over it: background swaps
 * with optional fades, a letterbox that slides in and out, falling rain drawn in OnGUI, and
 * full-screen offsets for the letterbox. The ChangeBG overloads load a texture through
 * LoadTexture2D from a GameMaterial folder two levels above Application.dataPath and set
 * chenge_bg_prosses to 1. Update then moves that value to 2 and back to 0 over two frames, hiding
 * and then re-showing the message window. Update advances the timerset, FGtimer and LBtimer values
 * by Time.deltaTime. The static instanse, t2d and chenge_bg_prosses are shared with other scripts,
 * and the static url is written by both texture loading and movie path lookup.
 */
using UnityEngine;


using System.IO;

public class Sprite2DBGImageScript : MonoBehaviour
{

    /// <summary>
    /// Texture currently shown as the background; each background change replaces it, and
    /// TexFadeScript receives the outgoing one before the swap.
    /// </summary>
    public static Texture2D t2d;

    /// <summary>
    /// Holds the texture that was shown before the latest change, taken from t2d just before t2d is
    /// reloaded.
    /// </summary>
    private Texture2D oldt2d;



    private Texture2D bgblack;//真っ黒



    private bool blsw = false;//真っ黒にする処理



    private bool oldFscreen;



    private bool movie_sw = false;

    private bool movie_rady_sw = false;

    private float movie_cnt = 0;

    private float flash_cnt = 0;

    private bool whiteflash = false;



    private bool loadwait = false;

    private bool OnShotMoviesw = false;



    //背景変更の手順　0 == 通常、1 == 背景だけ消す、２＝＞背景変更



    public static int chenge_bg_prosses = 0;



    //変更する背景の名前



    private static string movie_name = string.Empty;

    private static string file_name = string.Empty;

    private static string old_name = string.Empty;



    private static string url = null;

    private static string url2 = null;

    /// <summary>
    /// Set in Awake so other scripts can reach the single live instance; a second instance would
    /// overwrite it.
    /// </summary>
    public static Sprite2DBGImageScript instanse;



    /// <summary>
    /// Seconds left until a screenshot is registered; each background change sets it to 2, and
    /// Update counts it down to 0.
    /// </summary>
    private float timerset;//行動変更設定



    /// <summary>
    /// Set to 0.2 when a background changes and counted down to 0 by Update.
    /// </summary>
    private float FGtimer = 0;//フォア。フェードのために新規に作成

    private bool RainSw = false;



    private Texture2D rain2d;



    /// <summary>
    /// Screen positions in pixels of the 50 raindrops; RainStart and RainMove both assume exactly
    /// 50 entries.
    /// </summary>
    private Vector2[] RainPos = new Vector2[50];



    /// <summary>
    /// Half the extra width or height, in pixels, that full screen adds beyond a 1280x720 area of
    /// the monitor's aspect ratio; 0 when windowed.
    /// </summary>
    private float winaspx, winaspy;



    public UnityEngine.UI.Image ti2d;//背景



    public UnityEngine.UI.Image LetterBox1;//レターボックス上



    public UnityEngine.UI.Image LetterBox2;//レターボックス上よこ



    /// <summary>
    /// Transforms of the two letterbox bars, moved by Start and LettweBoxMove.
    /// </summary>
    public RectTransform LBtran1;

    public RectTransform LBtran2;



    private WWW www, www2;



    private int ULcount = 0;



    private int LBtype = 0;//0=オフ、1=入る、2＝戻る



    private float LBtimer = 0;



    /// <summary>
    /// Runs before Start, so instanse and the full-screen offsets are ready before any other
    /// script's Start calls in.
    /// </summary>
    void Awake()

    {

        instanse = this;

        oldFscreen = Screen.fullScreen;

        if (Screen.fullScreen)

        {

            // Compares aspect ratios without division: height*16 > width*9 means the monitor is
            // taller than 16:9. For 1280x1024, 16384 > 11520, so fix_h = 1280*1024/1280 = 1024 and
            // winaspy = (1024-720)/2 = 152.
            if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)

            {

                float fix_w = 1280 * Screen.currentResolution.height;

                float fix_h = fix_w / Screen.currentResolution.width;

                winaspy = (fix_h - 720) / 2;

            }

            else

            {

                // Wider-than-16:9 case. For 2560x1080, fix_w = 720*2560/1080 ≈ 1706.67, so winaspx
                // ≈ (1706.67-1280)/2 ≈ 213.33.
                float fix_h = 720 * Screen.currentResolution.width;

                float fix_w = fix_h / Screen.currentResolution.height;

                winaspx = (fix_w - 1280) / 2;

            }

        }

    }



    void Start()
    {
        // Zero-size placeholders so t2d and oldt2d are never null before the first load replaces
        // them.
        t2d = new Texture2D(0, 0);
        oldt2d = new Texture2D(0, 0);

        OnShotMoviesw = false;



        // Start always opens on the "black" background; ChengeBGStart reads file_name, so this
        // must come first.
        file_name = "black";

        // Emptying old_name lets the first ChangeBG call load its image even if the name was seen
        // in an earlier scene, because old_name is static.
        old_name = string.Empty;



        ChengeBGStart();



        // A 1x1 opaque black texture; OnGUI stretches it over the whole screen while blsw is true.
        bgblack = new Texture2D(1, 1);//ブラック

        bgblack.SetPixel(0, 0, new UnityEngine.Color(0, 0, 0, 1));

        bgblack.Apply();



        RainSw = false;



        FGtimer = 0;



        // Puts the top bar at the top edge and the bottom bar 1.5 screen heights down, the
        // retracted positions that LettweBoxMove slides from and returns to.
        LBtran1.transform.localPosition = new Vector3(-Screen.width / 2, 0 + Screen.height / 2, 0);

        LBtran2.transform.localPosition = new Vector3(-Screen.width / 2, 0 - Screen.height * 1.5f, 0);

    }



    void Update()
    {

        //背景切り替え

        if (chenge_bg_prosses != 0)
        {
            // State 1 always moves to 2 on this frame; a click or key press only adds the
            // TexFadeScript call. It also clears the black cover and calls BKout on the message
            // window.
            if (chenge_bg_prosses == 1)
            {

                if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
                {
                    //何かボタンを押したら
                    TexFadeScript.instanse.AcsessActive();
                    chenge_bg_prosses = 2;
                }
                chenge_bg_prosses = 2;

                QChengeBGStart();

                blsw = false;

                CreateMessageWindowGUIScript.instanse.BKout();

            }
            else if (chenge_bg_prosses == 2)
            {
                // State 2 always ends the change and re-shows the message window; a click or key
                // press also triggers the fade access call and a screenshot.
                if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
                {
                    //何かボタンを押したら
                    TexFadeScript.instanse.AcsessActive();
                    chenge_bg_prosses = 2;
                    CreateMessageWindowGUIScript.instanse.ChengeActive(true);

                    //スクショ取る
                    CreateMessageWindowGUIScript.instanse.Screenshotcap();

                }

                chenge_bg_prosses = 0;
                CreateMessageWindowGUIScript.instanse.ChengeActive(true);
            }
            //スキップ中
            if (CreateMessageWindowGUIScript.instanse.show_skip)
            {

            }
        }



        // Clamped to exactly 0 so the != 0 test stops the countdown instead of running negative.
        if (FGtimer != 0)
        {
            FGtimer -= Time.deltaTime;
            if (FGtimer < 0)
            {
                FGtimer = 0;
            }
        }



        // Polled every frame because nothing else reports full-screen toggles.
        ChackFullScreen();



        if (RainSw)
        {
            RainMove();
        }



        // When the two seconds set by a background change run out, one screenshot is registered
        // and the timer stays at 0 until the next change.
        if (timerset != 0)
        {
            timerset = timerset - Time.deltaTime;



            if (timerset < 0)
            {
                timerset = 0;

                //スクリーンショット登録
                CreateMessageWindowGUIScript.instanse.Screenshotcap();
            }



        }



        if (LBtype != 0)
        {

            LettweBoxMove();

        }



    }



    /// <summary>
    /// Acts only on a change in Screen.fullScreen, so the resolution is set once per toggle rather
    /// than every frame.
    /// </summary>
    private void ChackFullScreen()

    {

        if (oldFscreen != Screen.fullScreen)
        {

            oldFscreen = Screen.fullScreen;

            if (Screen.fullScreen)
            {

                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {

                    float fix_w = 1280 * Screen.currentResolution.height;

                    float fix_h = fix_w / Screen.currentResolution.width;

                    // Switching to a windowed 1280x720 first, then to full screen at the adjusted
                    // size, makes the final SetResolution a real mode change; the 1280 side keeps
                    // a 1280x720 area at the monitor's aspect ratio.
                    Screen.SetResolution(1280, 720, false);

                    // fix_h is truncated to int here but kept as a float for winaspy, so the
                    // offset can differ from the applied size by under a pixel.
                    Screen.SetResolution(1280, (int)fix_h, true);

                    winaspy = (fix_h - 720) / 2;

                }

                else
                {

                    float fix_h = 720 * Screen.currentResolution.width;

                    float fix_w = fix_h / Screen.currentResolution.height;

                    Screen.SetResolution(1280, 720, false);

                    Screen.SetResolution((int)fix_w, 720, true);

                    winaspx = (fix_w - 1280) / 2;

                }

            }

            else
            {

                // Back in a window the game runs at 1280x720, so both letterbox offsets drop to 0.
                Screen.SetResolution(1280, 720, false);

                winaspx = 0;

                winaspy = 0;

            }

        }

    }



    /// <summary>
    /// Moves each drop 80 pixels down per Update call, with no Time.deltaTime scaling. A drop past
    /// y = 720 respawns at x 0 to 1276 and y from -452 to -180 (Next(273) gives 0 to 272, minus
    /// 180), so drops re-enter from above at staggered heights.
    /// </summary>
    private void RainMove()

    {

        //50

        System.Random crand = new System.Random();



        for (int i = 0; i < 50; i++)

        {

            RainPos[i].y += 80;



            if (RainPos[i].y > 720)

            {

                RainPos[i] = new Vector2(crand.Next(1277), -crand.Next(273) - 180);

            }

        }

    }



    /// <summary>
    /// Loads the rain texture from the "sysimage" folder and scatters drops at x 0 to 1276 and y
    /// from -273 to 446, so rain is already on screen on the first frame.
    /// </summary>
    public void RainStart()

    {

        RainSw = true;

        rain2d = LoadTexture2D("sysimage", "rain");



        //50

        System.Random crand = new System.Random();



        for (int i = 0; i < 50; i++)

        {

            RainPos[i] = new Vector2(crand.Next(1277), crand.Next(720) - 273);

        }

    }



    /// <summary>
    /// Only stops movement and drawing; RainPos and rain2d are kept, so RainStart reloads the
    /// texture and reseeds the positions.
    /// </summary>
    public void RainStop()

    {

        RainSw = false;

    }



    //レターボックスオン

    public void LetBoxOn()

    {

        Debug.Log("geton");

        LBtype = 1;

        LBtimer = 0;

    }



    //レターボックスオフ

    public void LetBoxOff()

    {

        Debug.Log("getoff");

        LBtype = 2;

        LBtimer = 0;

    }



    /// <summary>
    /// Ramps LBtimer from 0 to 100 at 200 per second, so a slide takes half a second and each bar
    /// travels 100 pixels. During skip or a background change LBtimer is forced to 100, so the next
    /// branch snaps straight to the end positions.
    /// </summary>
    private void LettweBoxMove()

    {

        if (CreateMessageWindowGUIScript.instanse.show_skip || chenge_bg_prosses != 0)
        {

            LBtimer = 100;

        }

        //入る

        if (LBtype == 1)
        {
            if (LBtimer < 100)
            {
                LBtimer += Time.deltaTime * 200;

                // The top bar drops by LBtimer and the full-screen offset winaspy; the bottom bar
                // rises by LBtimer and three times winaspy, because it sits 1.5 screen heights
                // down.
                LBtran1.transform.localPosition = new Vector3(-Screen.width / 2, 0 + Screen.height / 2 - LBtimer - winaspy, 0);

                LBtran2.transform.localPosition = new Vector3(-Screen.width / 2, 0 - Screen.height * 1.5f + LBtimer + winaspy * 3, 0);
            }

            else
            {

                // The end of the slide resets LBtype to 0, so Update stops calling this method
                // until LetBoxOn or LetBoxOff is called again.
                LBtimer = 0;

                LBtype = 0;


                // Final "in" positions are written with exactly 100, because the last step can
                // push LBtimer past 100.
                LBtran1.transform.localPosition = new Vector3(-Screen.width / 2, 0 + Screen.height / 2 - 100 - winaspy, 0);

                LBtran2.transform.localPosition = new Vector3(-Screen.width / 2, 0 - Screen.height * 1.5f + 100 + winaspy * 3, 0);
            }

        }

        //抜ける

        else if (LBtype == 2)
        {

            if (LBtimer < 100)
            {

                LBtimer += Time.deltaTime * 200;

                // Reverses the "in" motion, starting from the 100-pixel positions and moving back
                // by LBtimer.
                LBtran1.transform.localPosition = new Vector3(-Screen.width / 2, 0 + Screen.height / 2 - 100 + LBtimer - winaspy, 0);

                LBtran2.transform.localPosition = new Vector3(-Screen.width / 2, 0 - Screen.height * 1.5f + 100 - LBtimer + winaspy * 3, 0);
            }

            else
            {

                LBtimer = 0;

                LBtype = 0;


                // Restores the Start positions plus the winaspy offsets.
                LBtran1.transform.localPosition = new Vector3(-Screen.width / 2, 0 + Screen.height / 2 - winaspy, 0);

                LBtran2.transform.localPosition = new Vector3(-Screen.width / 2, 0 - Screen.height * 1.5f + winaspy * 3, 0);

            }

        }

    }



    /// <summary>
    /// Changes the background with a TexFadeScript alpha fade of the outgoing texture, unless skip
    /// is on. A repeated name still hides the message window, restarts the screenshot timer and
    /// runs the Update state steps, but it reloads nothing.
    /// </summary>
    public void ChangeBG(string fn)
    {
        Debug.Log("fn=" + fn);
        timerset = 2;

        whiteflash = false;

        movie_rady_sw = false;

        movie_sw = false;



        // Frees assets nothing references any more, such as textures from earlier changes, before
        // the new one is loaded.
        Resources.UnloadUnusedAssets();

        chenge_bg_prosses = 1;

        file_name = fn;



        CreateMessageWindowGUIScript.instanse.ChengeActive(false);



        if (old_name != file_name)
        {

            if (!CreateMessageWindowGUIScript.instanse.show_skip)
            {
                // Gets the still-current t2d, so the fade shows the outgoing image while the new
                // sprite is set underneath.
                TexFadeScript.instanse.StartAlphaFade(0, 0, t2d, true, 0.8f);

            }

            oldt2d = t2d;

            FGtimer = 0.2f;//tweenあげる

            old_name = file_name;

            //2D画像読み込み

            t2d = new Texture2D(0, 0);

            // The new Texture2D on the line above is replaced at once by the one LoadTexture2D
            // returns.
            t2d = LoadTexture2D("bgimage", file_name);

            //2Dを描画

            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);

        }

    }
    /// <summary>
    /// Transition through FadeCamera using a rule mask loaded from the "rule" folder under the name
    /// ut. The visible sprite changes only in the FadeOut callback, after the 1-unit fade-out; the
    /// mask is then swapped for an empty texture and FadeIn runs for 2. Under skip the sprite is
    /// swapped at once, and oldt2d and FGtimer are not updated.
    /// </summary>
    public void ChangeBG(string fn, string ut)
    {
        Debug.Log("fn=" + fn);
        timerset = 2;

        whiteflash = false;

        movie_rady_sw = false;

        movie_sw = false;



        Resources.UnloadUnusedAssets();

        chenge_bg_prosses = 1;

        file_name = fn;



        CreateMessageWindowGUIScript.instanse.ChengeActive(false);



        if (old_name != file_name)
        {

            if (!CreateMessageWindowGUIScript.instanse.show_skip)
            {

                oldt2d = t2d;

                FGtimer = 0.2f;//tweenあげる

                old_name = file_name;

                //2D画像読み込み

                t2d = new Texture2D(0, 0);

                t2d = LoadTexture2D("bgimage", file_name);
                Texture2D mask = LoadTexture2D("rule", ut);
                Texture2D endMask = new Texture2D(0, 0);

                FadeCamera.Instance.UpdateTexture(t2d);
                FadeCamera.Instance.UpdateMaskTexture(mask);

                FadeCamera.Instance.FadeOut(1, () =>
                {
                    FadeCamera.Instance.UpdateMaskTexture(endMask);
                    FadeCamera.Instance.FadeIn(2, null);
                    ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);
                });

            }
            else
            {
                old_name = file_name;

                t2d = new Texture2D(0, 0);

                t2d = LoadTexture2D("bgimage", file_name);
                ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);
            }

        }

    }

    /// <summary>
    /// Same as the first overload, but the flash argument sets whiteflash.
    /// </summary>
    public void ChangeBG(string fn, bool flash)
    {
        Debug.Log("fn=" + fn);
        timerset = 2;

        movie_rady_sw = false;

        movie_sw = false;



        Resources.UnloadUnusedAssets();

        chenge_bg_prosses = 1;

        file_name = fn;



        if (flash)
        {

            whiteflash = true;

        }

        else
        {

            whiteflash = false;

        }



        CreateMessageWindowGUIScript.instanse.ChengeActive(false);
        Debug.Log("bg2");


        if (old_name != file_name)
        {

            if (!CreateMessageWindowGUIScript.instanse.show_skip)
            {

                TexFadeScript.instanse.StartAlphaFade(0, 0, t2d, true, 0.8f);

            }

            oldt2d = t2d;

            FGtimer = 0.2f;//tweenあげる

            old_name = file_name;

            //2D画像読み込み

            t2d = new Texture2D(0, 0);

            t2d = LoadTexture2D("bgimage", file_name);



            //2Dを描画

            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);

        }

        // When oldt2d has zero width, it is pointed at the new texture so the previous-background
        // slot never holds an empty image.
        if (oldt2d.width == 0)
        {

            oldt2d = t2d;

        }

    }



    //背景のみ変更

    public void ChangeOnylBG(string fn)

    {

        // Swaps only the image; it leaves chenge_bg_prosses, the message window and the fades
        // untouched. It still restarts the two-second screenshot timer.
        timerset = 2;



        // Unloads unused assets on every third call only: the count goes 1, 2, 3, then resets to
        // 0.
        ULcount++;

        if (ULcount == 3)

        {

            ULcount = 0;

            Resources.UnloadUnusedAssets();

        }



        file_name = fn;



        if (old_name != file_name)

        {

            oldt2d = t2d;

            old_name = file_name;



            t2d = LoadTexture2D("bgimage", file_name);

            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);

        }

    }



    //ムービー再生

    public void PlayEventMovie(string flash)

    {

        Resources.UnloadUnusedAssets();



        //フラッシュ処理あり

        if (flash == "true" || flash == "True" || flash == "TRUE")

        {

            whiteflash = true;



            // In flash mode there are two clips, numbered 1 and 2. Only the first file's existence
            // is checked, and url2 always follows the casing chosen for url.
            url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "1_ani.ogv";

            url2 = Application.dataPath + "/../../GameMaterial/video/" + file_name + "2_ani.ogv";



            // Tries the names with _ani, then _Ani, then _ANI; url is emptied when none of them
            // exists.
            if (!File.Exists(url))
            {

                url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "1_Ani.ogv";

                url2 = Application.dataPath + "/../../GameMaterial/video/" + file_name + "2_Ani.ogv";



                if (!File.Exists(url))
                {

                    url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "1_ANI.ogv";

                    url2 = Application.dataPath + "/../../GameMaterial/video/" + file_name + "2_ANI.ogv";

                }

                if (!File.Exists(url))
                {

                    url = string.Empty;

                }

            }

        }

        else
        {
            //フラッシュ処理なし
            whiteflash = false;



            // Tries _ani, _Ani, then _ANI, and leaves url empty when none exists.
            url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "_ani.ogv";



            if (!File.Exists(url))
            {

                url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "_Ani.ogv";



                if (!File.Exists(url))
                {

                    url = Application.dataPath + "/../../GameMaterial/video/" + file_name + "_ANI.ogv";

                }

                if (!File.Exists(url))
                {

                    url = string.Empty;

                }

            }

        }

    }



    //OPムービー再生
    public void PlayOpMovie(string fn)
    {
        movie_rady_sw = false;

        movie_sw = false;



        chenge_bg_prosses = 1;

        file_name = fn;



        CreateMessageWindowGUIScript.instanse.ChengeActive(false);



        Resources.UnloadUnusedAssets();



        url = Application.dataPath + "/../../GameMaterial/video/" + file_name + ".ogv";



        if (!File.Exists(url))
        {

            url = string.Empty;

        }



    }



    //たちあげ時に読み込みを行う

    private void ChengeBGStart()
    {
        Debug.Log("fn=" + file_name);
        t2d = new Texture2D(0, 0);

        t2d = LoadTexture2D("bgimage", file_name);

        ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0, 1), 1);

    }



    //背景変更終了

    public void QChengeBGStart()

    {

        if (old_name != file_name)

        {



        }

    }


    /// <summary>
    /// GUI.depth 4 sets the drawing order of this OnGUI against other OnGUI scripts. Rain is drawn
    /// at each drop's position and the texture's own size, then the black cover, when blsw is set,
    /// is drawn over the whole screen.
    /// </summary>
    private void OnGUI()

    {

        GUI.depth = 4;//正面に出す



        if (FGtimer != 0)
        {

        }



        if (RainSw)
        {

            for (int i = 0; i < 50; i++)
            {



                // rain2d is loaded by RainStart.
                GUI.DrawTexture(new Rect(RainPos[i].x, RainPos[i].y, rain2d.width, rain2d.height), rain2d);



            }

        }



        if (blsw)
        {



            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgblack);
        }

    }

    /// <summary>
    /// Reads the whole file, then lowers the first byte by 100 before the bytes go to LoadImage.
    /// Byte arithmetic wraps, so a first byte of 10 becomes 166.
    /// </summary>
    private static byte[] LoadBytesDec(string path)
    {

        var file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);

        var reader = new System.IO.BinaryReader(file);

        var bytes = reader.ReadBytes((int)reader.BaseStream.Length);

        reader.Close();

        bytes[0] -= 100; // LoadImage時に、bytes[0]から差し引かれるマジックナンバー(ただし、pngは+=)



        return bytes;

    }



    /// <summary>
    /// Reads the whole file unchanged; BinaryReader.Close also closes the FileStream.
    /// </summary>
    private static byte[] LoadBytes(string path)

    {

        var file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);

        var reader = new System.IO.BinaryReader(file);

        var bytes = reader.ReadBytes((int)reader.BaseStream.Length);

        reader.Close();

        return bytes;

    }



    /// <summary>
    /// Tries folder/name.png and decodes it directly; otherwise it reads folder/name.psm through
    /// LoadBytesDec. The .psm path is opened without an existence check, so FileMode.Open throws if
    /// neither file exists. Writes the static url, so a movie path set by PlayEventMovie or
    /// PlayOpMovie is overwritten by the next texture load.
    /// </summary>
    private static Texture2D LoadTexture2D(string folder_name, string file_name)
    {

        Texture2D t2d = new Texture2D(0, 0);

        url = Application.dataPath + "/../../GameMaterial/" + folder_name + "/" + file_name + ".png";



        if (File.Exists(url))
        {

            // LoadImage resizes the 0x0 texture to the decoded image's size, which the
            // Sprite.Create calls rely on for their Rect.
            t2d.LoadImage(LoadBytes(url));

        }

        else
        {

            url = Application.dataPath + "/../../GameMaterial/" + folder_name + "/" + file_name + ".psm";

            t2d.LoadImage(LoadBytesDec(url));

        }



        return t2d;

    }

}
