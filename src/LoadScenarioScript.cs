/*
 * Reads a scenario script into a static array of lines and steps through it for the message
 * window, returning the next line of dialogue each time it is asked. Awake loads the script, from
 * a plain UTF-8 file or else from a Base64 AES file, and clears the flags. GetShowText then walks
 * the lines: it skips marker lines, runs bracketed commands through CheckProgram, handles waits,
 * choice menus and map or scene-end transitions itself, and stops at the first plain text line,
 * which it also adds to a 100-entry backlog. Commands that leave the scene set lebelname and
 * acrossnow, and Update loads that level. All scenario state is static, so other scripts read and
 * restore it through the static accessors, and Awake's ReadFile must run before anything indexes
 * texts.
 */
using UnityEngine;

using System.IO;
using System.Text;
using System.Security.Cryptography;

public class LoadScenarioScript : MonoBehaviour
{
    /// <summary>
    /// Extra amount added once to the next GetShowTextLength result, which then sets it back to 0.
    /// </summary>
    static int changenum = 0;
    /// <summary>
    /// Index into texts of the line being processed; the jump, branch and choice methods move it,
    /// and SendTextNum restores it from a save.
    /// </summary>
    static int text_num;//シナリオ読み込み位置の記憶
    static string[] texts;//ファイル情報を一行ずつ格納する
    /// <summary>
    /// One entry per script line, set to 1 once GetShowText has visited that line; it is saved as
    /// strings by SenddidreadNum and restored by SendDidLoadData.
    /// </summary>
    public static int[] didreadnum;
    /// <summary>
    /// Speaker name set by the OnName command; it is placed before the next backlog entry and then
    /// cleared, so it labels only one line.
    /// </summary>
    static string LastName=string.Empty;
    static string GameFrom;//シーンモードから来たのかどうか確認
    static string stj = string.Empty;//シーンタイトル
    /// <summary>
    /// Values sit at the same index as their names in VariableName; ResetVariable and
    /// VariableNamechack only cover the first 200 slots.
    /// </summary>
    static int[] VariableNum = new int[400];//フラグを記憶する
    /// <summary>
    /// The string "empty" marks a free slot, and VariableNamechack gives the first free one to a
    /// new name.
    /// </summary>
    static string[] VariableName = new string[200];//フラグの名前
    /// <summary>
    /// Scene that Update loads while acrossnow is set.
    /// </summary>
    static string lebelname = string.Empty;
    static float acrosstimer = 0;
    static string[] jumpstg = new string[100];
	static bool acrossnow = false;//呼ばれたかどうか
	
    /// <summary>
    /// Backlog text; slots 0 to 99 hold entries, and log_num is the slot the next entry goes into.
    /// </summary>
    public static string[] logs = new string[101];//バックログ画面用の文字列記憶
    /// <summary>
    /// Set to 1 for a backlog slot when a voice command ran before that slot's text, with the clip
    /// name kept in log_voice.
    /// </summary>
    public static int[] logs_vs=new int[101];
    public static string[] log_voice = new string[101];
    public static int log_num;
    /// <summary>
    /// Mirrors the letterbox state set by the lbox command so that it can be saved and restored
    /// through Lbox_sw.
    /// </summary>
    static bool lb_switch=false;

    int cfwcnt;
    float feedcnt;
    int sendsae;
    int sendkarin;
    int sendmachiko;
    int sendaki;
    int sendmegumi;
    int meter6;
    int meter3;
    int meter6sw;
    int meter3sw;
    int monthweeksw;
    int monthnum;
    int weeknum;

    /// <summary>
    /// Flags are cleared before the file is read, and ReadFile must finish here, because Start's
    /// SenarioJump and every later call index texts and didreadnum.
    /// </summary>
    void Awake()
    {
        text_num = 0;
        log_num = 0;
        ResetVariable();//フラグのリセット
        ReadFile(); //シナリオファイルを読み込んで格納する
    }

    // Use this for initialization
    void Start()
    {

        // A jump target of "SceneMode" origin starts replay at that line; stj is kept even outside
        // replay, and a non-empty stj is what later code checks for replay mode.
        GameFrom = PlayerPrefs.GetString("from");
        stj = PlayerPrefs.GetString("jumptarget");
        if (GameFrom == "SceneMode")
        {
            SenarioJump(stj);
        }

        // Only slots 0 to 99 are cleared; the 101st slot of each backlog array is left as it is.
        for (int a = 0; a<100; a++)
        {
            logs_vs[a]=0;
            logs[a] = "empty";
            log_voice[a] = "empty";
        }
        lebelname = string.Empty;
        acrossnow = false;
        acrosstimer = 0;
    }

    bool first = true;
    // Update is called once per frame
    void Update()
    {
        if (first)
        {
            first = false;
        }
        // acrosstimer is 0 when a transition is started from Start or the ending commands, so the
        // first frame drops it below 0.5 and loads the level. Resetting it to 1 means that a
        // further load, if this object is still running, waits about another 0.5 s. Read marks are
        // saved on every frame while the switch is pending.
        if (acrossnow)
        {
            acrosstimer -= Time.deltaTime;
            QSaveQLoadScript.instanse.SaveDidRead();
            if (acrosstimer < 0.5f && lebelname != string.Empty)
            {
                Application.LoadLevel(lebelname);
                acrosstimer = 1f;
            }
        }

        // Read marks are also saved each time the left mouse button is released.
        if (Input.GetMouseButtonUp(0))
        {
            QSaveQLoadScript.instanse.SaveDidRead();
        }
    }


    /// <summary>
    /// Looks first for data.txt in a GameMaterial folder two levels above the data path. The text
    /// is split on CR and LF with empty entries removed, so blank lines vanish and every index
    /// here, including saved read marks and positions, counts only non-empty lines. For example,
    /// "a\r\n\r\nb" gives the two lines "a" and "b".
    /// </summary>
    void ReadFile()
    {
        string stg;
        stg = Application.dataPath + "/../../GameMaterial/data.txt";
        if (System.IO.File.Exists(stg)==true)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(stg);

            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8)
                        )
                {
                    string read = sr.ReadToEnd();
                    char[] cr = { '\r', '\n' };
                    texts = read.Split(cr,
                        System.StringSplitOptions.RemoveEmptyEntries);
                    didreadnum = new int[texts.Length];
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                Debug.Log("シナリオファイルが見つかりません。");
            }
        }
        else
        {
            // Fallback to the Base64 AES file; unlike the text branch, there is no existence check
            // or catch here, so a missing file throws out of Awake.
            stg = Application.dataPath + "/../../GameMaterial/data.dsm";
            System.IO.StreamReader sr = new System.IO.StreamReader(stg);
            string cipherString = sr.ReadToEnd();
            sr.Close();
            string text=DecryptString(cipherString, "pass");

            char[] cr = { '\r', '\n' };
            texts = text.Split(cr,
                System.StringSplitOptions.RemoveEmptyEntries);
            didreadnum = new int[texts.Length];
        }


        for (int a = 0; a < didreadnum.Length; a++)
        {
            didreadnum[a] = 0;
        }
    }


    /// <summary>
    /// The source must be Base64 text; it is decoded, decrypted with the default RijndaelManaged
    /// settings (256-bit key, 128-bit block, CBC, PKCS7), and read as UTF-8. The key and IV both
    /// come from the password through GenerateKeyFromPassword.
    /// </summary>
    public static string DecryptString(string sourceString, string password)
    {
        RijndaelManaged rijndael = new RijndaelManaged();
        byte[] pass;
        byte[] iv;
        GenerateKeyFromPassword(password, rijndael.KeySize, out pass, rijndael.BlockSize, out iv);
        rijndael.Key = pass;
        rijndael.IV = iv;

        byte[] src = System.Convert.FromBase64String(sourceString);
        ICryptoTransform decryptor = rijndael.CreateDecryptor();
        byte[] decrypted = decryptor.TransformFinalBlock(src, 0, src.Length);
        decryptor.Dispose();
        return Encoding.UTF8.GetString(decrypted);
    }

    /// <summary>
    /// Runs PBKDF2 (Rfc2898DeriveBytes) for 1000 iterations with a fixed salt, so the same password
    /// always gives the same key and IV. The key takes the first keySize/8 bytes and the IV the
    /// next blockSize/8 bytes of the same stream, e.g. 32 and then 16 bytes. Swapping the two
    /// GetBytes calls would change both values.
    /// </summary>
    static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
    {
        byte[] salt = Encoding.UTF8.GetBytes("saltは必ず8バイト以上");
        Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(password, salt);
        rfc.IterationCount = 1000;
        key = rfc.GetBytes(keySize / 8);
        iv = rfc.GetBytes(blockSize / 8);
    }
    /// <summary>
    /// Saves the read marks one last time on exit.
    /// </summary>
    void OnApplicationQuit()
    {
        QSaveQLoadScript.instanse.SaveDidRead();
    }

    /// <summary>
    /// Gives the length of the current line plus the one-shot changenum; for a 12-character line
    /// with changenum 3 it returns 15 and leaves changenum at 0.
    /// </summary>
    public static int GetShowTextLength()
    {
        int num = changenum;
        changenum = 0;
        return texts[text_num].Length + num;
    }

    /// <summary>
    /// Loops over lines from text_num until it reaches displayable text or a line that suspends the
    /// scenario. Bracketed commands and skipped lines move text_num on and the loop keeps going.
    /// The suspending branches return an empty string and leave text_num where it is or where their
    /// own handling put it. Every line visited is marked as read.
    /// </summary>
    public static string GetShowText()//ファイル情報から表示する文字を抜き出す
    {
        string text=" ";
        string sec = "0";
        string temp1, temp2;
        bool sw=false;
        int flgs;
        int flgn=0;
        while (true)
        {
            text = texts[text_num];

            temp1 = text.Substring(0, 1);
            temp2 = text.Substring(text.Length - 1, 1);

            Debug.Log("num=" + text_num +" t="+ texts[text_num]+"");
            didreadnum[text_num] = 1;
            flgs = didreadnum[text_num];
            // The read flag of the next line goes to the message window as didc; on the last line
            // flgn keeps its earlier value of 0.
            if (text_num + 1 < didreadnum.Length)
            {
                flgn = didreadnum[text_num + 1];
            }
            CreateMessageWindowGUIScript.instanse.didc = flgn;

            // Lines starting with ;, *, @ or / do nothing here, but they can still be jump
            // targets, because SenarioJump compares whole lines.
            if (temp1.Equals(";") || temp1.Equals("*") || temp1.Equals("@")||temp1.Equals("/"))
            {
                text_num++;
            }
            else if (text.IndexOf("SceneEnd") != -1&&stj!=string.Empty) 
            {
                CreateMessageWindowGUIScript.instanse.stopscenario();
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
                lebelname = "SceneMode";
                acrossnow = true;
                sec = "3000";
                CreateMessageWindowGUIScript.instanse.WaitTime(sec);
                return string.Empty;
            }
            else if (text.IndexOf("[Cmap") != -1)
            {
                // text_num is stepped back one line before the save, so save slot 99 records the
                // line before the map command. The map value is the third token, e.g. [Cmap
                // num="3"] gives "3".
                CreateMessageWindowGUIScript.instanse.stopscenario();
                ShowTextNumMinas();
                QSaveQLoadScript.instanse.SaveBackLog();
                QSaveQLoadScript.instanse.SaveGameData(99);
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
                lebelname = "ClickableMap";
                acrossnow = true;
                PlayerPrefs.SetString("map", mapnum(text));
                sec = "3000";
                CreateMessageWindowGUIScript.instanse.WaitTime(sec);
                return string.Empty;
            }
            else if (text.IndexOf("[wait time=") != -1)
            {
                // In skip mode the wait becomes "0"; otherwise WaitTimeCount takes the value, e.g.
                // [wait time=500] gives "500".
                CreateMessageWindowGUIScript.instanse.show_msg_window = false;
                CreateMessageWindowGUIScript.instanse.show_name_window = false;
                if (CreateMessageWindowGUIScript.instanse.show_skip)
                {
                    sec = "0";
                }
                else
                {
                    sec = WaitTimeCount(text);
                }
                CreateMessageWindowGUIScript.instanse.WaitTime(sec);
                return string.Empty;
            }
            else if (text.Equals("[tutowait]"))
            {
                CreateMessageWindowGUIScript.instanse.show_msg_window = false;
                CreateMessageWindowGUIScript.instanse.show_name_window = false;
                CreateMessageWindowGUIScript.instanse.TutoWait = true;
                CreateMessageWindowGUIScript.instanse.TutoWaitsw();
                sec = "1000";
                CreateMessageWindowGUIScript.instanse.WaitTime(sec);
                return string.Empty;
            }
            else if (text.Equals("[SQ]"))
            {
                // SelectDialog leaves text_num on the closing [s] line; serectreturn then walks
                // back to this [SQ] line and one before it, and cpgreturn walks back further to
                // the nearest earlier line containing "[cpg" and one before that. A "[cpg" line
                // must therefore come before the [SQ].
                CreateMessageWindowGUIScript.instanse.show_skip = false;
                SelectDialog();
                CreateMessageWindowGUIScript.instanse.stopscenario();
                serectreturn();
                cpgreturn();
                CreateMessageWindowGUIScript.instanse.WaitTime(sec);
                return string.Empty;
            }
            else if (temp1.Equals("["))
            {
                // Every [ and ] in the line is removed, not only the outer pair; after the command
                // runs, text_num++ moves to the line after whatever position the command set. For
                // example, a jump lands on the line after its label.
                text = text.Replace("[", string.Empty);
                text = text.Replace("]", string.Empty);
                CheckProgram(text);
                text_num++;
            }
            else
            {
                sw = true;
                if (log_num < 0)
                {
                    log_num = 0;
                }

                // ASCII spaces become the full-width space U+3000. The backlog copy drops [r]
                // markers and is prefixed with the speaker name.
                text = text.Replace(" ", "\u3000");
                string logtext = text.Replace("[r]", string.Empty);
                logtext = logtext.Replace(" ", "\u3000");
                logs[log_num] = string.Empty + LastName + string.Empty + logtext;

                // A line identical to the previous entry is not added again: the slot is reset to
                // "empty" and log_num does not move.
                if (log_num > 0 && logs[log_num] == logs[log_num - 1])
                {
                    sw = false;
                    logs[log_num] = "empty";
                }

                if (sw)
                {
                    log_num++;
                    // Once log_num passes 99, entries 1 to 99 move down one slot and log_num stays
                    // 99, so the oldest entry is dropped; e.g. 99 becomes 100, the shift runs, and
                    // it is back to 99. Slot 99's voice fields are then cleared for the next
                    // entry.
                    if (log_num > 99)
                    {
                        for (int k = 0; k < 99; k++)
                        {
                            logs[k] = logs[k + 1];
                            logs_vs[k] = logs_vs[k + 1];
                            log_voice[k] = log_voice[k + 1];
                        }
                        log_num = 99;
                    }
                    logs_vs[99] = 0;
                    log_voice[99] = "empty";

                    if (logs[0] == string.Empty)
                    {
                        for (int k = 0; k < 99; k++)
                        {
                            logs[k] = logs[k + 1];
                            logs_vs[k] = logs_vs[k + 1];
                            log_voice[k] = log_voice[k + 1];
                        }
                        log_num = 1;
                    }

                }

                break;
            }
        }

        // The line is sent on before [r] is converted; the displayed copy turns each [r] into a
        // newline.
        QSaveQLoadScript.instanse.SendLastText(text);
        LastName = string.Empty;
        if (text.IndexOf("[r]") != -1)
        {
            text = text.Replace("[r]", "\n");
        }
        return text;
    }


    /// <summary>
    /// Straight and curly quotes become spaces and the line is split on spaces and '='. For
    /// example, BG storage="room" time=500 gives BG, storage, room, time, 500, so values sit at
    /// even indexes 2, 4, 6. Every command is passed to AutoSave before it runs, and unknown ones
    /// are logged with their tokens.
    /// </summary>
    static void CheckProgram(string stg)
    {
        string[] temp;
        char[] cr={' ','='};

        stg = stg.Replace('\'', ' ');
        stg = stg.Replace('"', ' ');
        stg = stg.Replace('“', ' ');
        stg = stg.Replace('”', ' ');
        temp = stg.Split(cr, System.StringSplitOptions.RemoveEmptyEntries);

        
        QSaveQLoadScript.instanse.AutoSave(temp);

        if (temp[0].Equals("BG"))//BG が渡された
        {
            // With more than three tokens the fourth-token value temp[4] is passed on; otherwise
            // the background is changed with false, unless the storage value is "empty".
            if (temp.Length > 3)
            {
                Sprite2DBGImageScript.instanse.ChangeBG(temp[2], temp[4]);
            }
            else if (temp.Length > 1)
            {
                if (temp[2] != "empty")
                {
                    Sprite2DBGImageScript.instanse.ChangeBG(temp[2], false);
                }
            }
        }
        else if (temp[0].Equals("lbox"))
        {
            // on and true are accepted in three casings each; any other value turns the letterbox
            // off.
            if (temp[1].Equals("on") || temp[1].Equals("ON") || temp[1].Equals("On") || temp[1].Equals("true") || temp[1].Equals("TRUE") || temp[1].Equals("True"))
            {
                Sprite2DBGImageScript.instanse.LetBoxOn();
                lb_switch = true;
            }
            else
            {
                lb_switch = false;
                Sprite2DBGImageScript.instanse.LetBoxOff();
            }
        }
        else if (temp[0].Equals("Event"))//Event が渡された
        {
            // Each Event form records the CG through SaveDidCG before showing it. With more than
            // seven tokens temp[8] is passed on; otherwise a true temp[4] also plays the movie
            // named in temp[6].
            if (temp.Length >7)
            {
                QSaveQLoadScript.instanse.SaveDidCG(temp[2]);
                Sprite2DBGImageScript.instanse.ChangeBG(temp[2],temp[8]);
            }
            else
            {
                if (temp[4] == "true" || temp[4] == "True" || temp[4] == "TRUE")
                {
                    QSaveQLoadScript.instanse.SaveDidCG(temp[2]);
                    Sprite2DBGImageScript.instanse.ChangeBG(temp[2], false);
                    Sprite2DBGImageScript.instanse.PlayEventMovie(temp[6]);
                }
                else
                {
                    QSaveQLoadScript.instanse.SaveDidCG(temp[2]);
                    Sprite2DBGImageScript.instanse.ChangeBG(temp[2], false);
                }
            }
        }
        else if(temp[0].Equals("FG"))
        {
            // The position value temp[6] is compared case-insensitively and as a whole, so "L"
            // does not match "LL"; temp[2] and temp[4] go to ShowFGImage.
            if (string.Compare("C", temp[6], true) == 0)
            {
                Sprite2DTestScript.instanseC.ShowFGImage(temp[2], temp[4]);
            }
            if (string.Compare("LL", temp[6], true) == 0)
            {
                Sprite2DTestScript.instanseLL.ShowFGImage(temp[2], temp[4]);
            }
            if (string.Compare("RR", temp[6], true) == 0)
            {
                Sprite2DTestScript.instanseRR.ShowFGImage(temp[2], temp[4]);
            }
            if (string.Compare("L", temp[6], true) == 0)
            {
                Sprite2DTestScript.instanseL.ShowFGImage(temp[2], temp[4]);
            }
            if (string.Compare("R", temp[6], true) == 0)
            {
                Sprite2DTestScript.instanseR.ShowFGImage(temp[2], temp[4]);
            }
        }
        else if (temp[0].Equals("FO"))
        {
            if (string.Compare("C", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseC.HideFGImage();
            }
            if (string.Compare("LL", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseLL.HideFGImage();
            }
            if (string.Compare("RR", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseRR.HideFGImage();
            }
            if (string.Compare("L", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseL.HideFGImage();
            }
            if (string.Compare("R", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseR.HideFGImage();
            }
            // ALL hides all five positions, while A hides only C, L and R.
            if (string.Compare("ALL", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseC.HideFGImage();
                Sprite2DTestScript.instanseLL.HideFGImage();
                Sprite2DTestScript.instanseRR.HideFGImage();
                Sprite2DTestScript.instanseL.HideFGImage();
                Sprite2DTestScript.instanseR.HideFGImage();
            }
            if (string.Compare("A", temp[2], true) == 0)
            {
                Sprite2DTestScript.instanseC.HideFGImage();
                Sprite2DTestScript.instanseL.HideFGImage();
                Sprite2DTestScript.instanseR.HideFGImage();
            }
        }
        else if (temp[0].Equals("t_move"))
        {
            // The move argument is temp[3], the token right after the position value; a position
            // of "empty" skips the move.
            string temppos = temp[2];

            if (temppos != "empty")
            {
                if (string.Compare("C", temppos, true) == 0)
                {
                    Sprite2DTestScript.instanseC.MoveAction(temp[3]);
                }
                if (string.Compare("LL", temppos, true) == 0)
                {
                    Sprite2DTestScript.instanseLL.MoveAction(temp[3]);
                }
                if (string.Compare("RR", temppos, true) == 0)
                {
                    Sprite2DTestScript.instanseRR.MoveAction(temp[3]);
                }
                if (string.Compare("L", temppos, true) == 0)
                {
                    Sprite2DTestScript.instanseL.MoveAction(temp[3]);
                }
                if (string.Compare("R", temppos, true) == 0)
                {
                    Sprite2DTestScript.instanseR.MoveAction(temp[3]);
                }
            }
        }
        else if (temp[0].Equals("plbgm"))
        {
            CreateSoundScript.instanse.LoadSoundIn(temp[2]);
        }
        else if (temp[0].Equals("stbgm"))
        {
            CreateSoundScript.instanse.StopSound();
        }
        else if (temp[0].Equals("ps"))
        {
            CreateSeScript.instanse.LoadSE(temp[2]);
        }
        else if (temp[0].Equals("stse"))
        {
            CreateSeScript.instanse.StopSE();
        }
        else if (temp[0].Equals("pv"))//ボイスが呼ばれた場合
        {
            // The voice is attached to the slot that the next text line will fill, since log_num
            // only moves on after that text is logged.
            logs_vs[log_num] = 1;
            log_voice[log_num] = temp[2];
            CreateVoiceScript.instanse.LoadSound(temp[2]);
        }
        else if (temp[0].Equals("OnName"))
        {
            LastName = temp[2];
            CreateMessageWindowGUIScript.instanse.ShowName(temp[2]);
        }
        else if (temp[0].Equals("cpg1"))
        {
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
        }
        else if (temp[0].Equals("cpg"))
        {
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            CreateMessageWindowGUIScript.instanse.ResetTColor();
        }
        else if (temp[0].Equals("cpgQ"))
        {

        }
        else if (temp[0].Equals("quake"))
        {
            // quake takes an int and shock and impact take a float; a value that does not parse
            // throws a FormatException out of the scenario loop.
            CreateMessageWindowGUIScript.instanse.QuakeEffect(int.Parse(temp[2]));
        }
        else if (temp[0].Equals("setquake"))
        {
            CreateMessageWindowGUIScript.instanse.Screenshotcap();
        }
        else if (temp[0].Equals("shock"))
        {
            CreateMessageWindowGUIScript.instanse.ShockEffect(float.Parse(temp[2]));
        }
        else if (temp[0].Equals("impact"))
        {
            CreateMessageWindowGUIScript.instanse.ImpactEffect(float.Parse(temp[2]));
        }
        else if (temp[0].Equals("OnMes"))
        {
            CreateMessageWindowGUIScript.instanse.show_msg_window = true;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
        }
        else if (temp[0].Equals("OffMes"))
        {
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
        }
        else if (temp[0].Equals("jump"))
        {
            // text_num is set to the label line, and GetShowText's increment after CheckProgram
            // resumes on the line after it.
            SenarioJump(temp[2]);
        }
        else if (temp[0].Equals("SQ"))
        {
            // Reached only for bracketed SQ forms other than the exact line "[SQ]", which
            // GetShowText handles before coming here.
            SelectDialog();
        }
        else if (temp[0].Equals(";//")||temp[0].Equals(";"))
        {

        }
        else if (temp[0].Equals("end"))
        {
            // Hides the windows, stops the scenario and starts a 2-second fade; with acrosstimer
            // at 0, the next Update loads EndingScene.
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            CreateMessageWindowGUIScript.instanse.stopscenario();
            CreateMessageWindowGUIScript.instanse.callbk();
            FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
            lebelname = "EndingScene";
            acrosstimer = 0;
			acrossnow = true;
           
        }
        else if (temp[0].Equals("badend2"))
        {
            // Same exit as end, but it also stops the voice and loads BadEnd.
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            CreateMessageWindowGUIScript.instanse.stopscenario();
            CreateMessageWindowGUIScript.instanse.callbk();
            FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
            lebelname = "BadEnd";
            acrosstimer = 0;
            acrossnow = true;
            CreateVoiceScript.instanse.StopVoice();
        }
        else if (temp[0].Equals("badend"))
        {
            // Same as badend2 except that the target scene is GameTitle.
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            CreateMessageWindowGUIScript.instanse.stopscenario();
            CreateMessageWindowGUIScript.instanse.callbk();
            FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
            lebelname = "GameTitle";
            acrosstimer = 0;
            acrossnow = true;
            CreateVoiceScript.instanse.StopVoice();
        }
        else if (temp[0].Equals("Ending_SetUp"))
        {
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            // Saves the ending flag named in temp[2] before leaving for EndingScene.
            QSaveQLoadScript.instanse.EndingFlgSave(temp[2]);
            CreateMessageWindowGUIScript.instanse.stopscenario();
            CreateMessageWindowGUIScript.instanse.callbk();
            FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
            lebelname = "EndingScene";
            acrosstimer = 0;
            acrossnow = true;
        }
        else if (temp[0].Equals("clif"))
        {
            // Skips ahead to [endif] unless the ending flag temp[2] has been saved.
            ConditionalClesrBranch(temp[2]);
        }
        else if (temp[0].Equals("if"))
        {
            ConditionalBranch();
        }
        else if (temp[0].Equals("ChangeWindow"))
        {
            CreateMessageWindowGUIScript.instanse.ChangeWindow(temp[2]);
        }
        else if (temp[0].Equals("calendar"))
        {
        	// Uses temp[1], the token straight after the command name, and only runs outside scene
        	// replay.
        	if (stj == string.Empty) {
	            CreateMessageWindowGUIScript.instanse.CalendarPv(temp[1]);
        	}
        }
        else if (temp[0].Equals("monthweeksw"))
        {
        	if (stj == string.Empty) {
            	CreateMessageWindowGUIScript.instanse.MonthWeekMove();
        	}
        }
        else if (temp[0].Equals("endif"))
        {

        }
        else if (temp[0].Equals("compare3"))
        {
            VariableCompare();
        }
        else if (temp[0].Equals("s"))
        {
            CreateMessageWindowGUIScript.instanse.stopscenario();
        }
        else if (temp[0].Equals("SceneEnd"))
        {
            if (stj != string.Empty)
            {
                CreateMessageWindowGUIScript.instanse.WaitTime("1000");
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0);
                lebelname = "SceneMode";
                acrossnow = true;
                Resources.UnloadUnusedAssets();
            }
            else
            {
                // Outside replay, the scene name in temp[2] is recorded as seen.
                QSaveQLoadScript.instanse.SaveDidScene(temp[2]);
            }
        }
        else if (temp[0].Equals("wait"))
        {

        }
        else if (temp[0].Equals("DQ"))
        {
            
        }
        else if (temp[0].Equals("eval"))
        {
            // VariableOperate re-reads the raw line at text_num instead of using these tokens.
            VariableOperate();
        }
        else if (temp[0].Equals("sysbtopt"))
        {

        }
        else if (temp[0].Equals("position"))
        {

        }
        else if (temp[0].Equals("wm"))
        {
            Debug.Log("call");
        }
        else if (temp[0].Equals("current"))
        {

        }
        else if (temp[0].Equals("Debug"))
        {
            DebugFlgs();
        }
        else
        {
            string error = string.Empty;
            for (int k = 0; k < temp.Length; k++)
            {
                error += temp[k];
                error += " ";
            }
            Debug.LogError("error : " + error);
        }
    }

    /// <summary>
    /// Moves the read position back one line without any range check.
    /// </summary>
    public static void ShowTextNumMinas()
    {
        text_num--;
    }


    public static void ShowTextNumPlus()
    {
        text_num++;
    }


    /// <summary>
    /// Returns the next write slot, which equals the number of entries until the backlog fills at
    /// 99.
    /// </summary>
    public static int ShowLogLength()
    {
        return log_num;
    }

    /// <summary>
    /// num is not checked; valid indexes are 0 to 100.
    /// </summary>
    public static string ShowLog(int num)
    {
        return logs[num];
    }
    public static int ShowLogi(int num)
    {
        return logs_vs[num];
    }

    public static string ShowLogv(int num)
    {
        return log_voice[num];
    }

    public static int ReturnTextNum()
    {
        return text_num;
    }

    public static bool Lbox_sw()
    {
        return lb_switch;
    }
    /// <summary>
    /// Setter overload, used when restoring the letterbox state from outside.
    /// </summary>
    public static void Lbox_sw(bool lsw)
    {
        lb_switch = lsw;
    }
    /// <summary>
    /// Sets the read position directly, with no range check against texts.
    /// </summary>
    public static void SendTextNum(int sendnum)
    {
        text_num = sendnum;
    }

    /// <summary>
    /// Scans back from text_num to the nearest exact "[SQ]" line and stops one before it; such a
    /// line must exist at or before text_num.
    /// </summary>
    static void serectreturn()
    {
        while (true)
        {
            if (texts[text_num].Equals("[SQ]"))
            {
                break;
            }
            text_num--;
        }

        text_num--;
    }

    static void cpgreturn()
    {
        Debug.Log("tn1=" + text_num + " " + texts.Length);
        while (true)
        {
            if (texts[text_num].IndexOf("[cpg") != -1)
            {
                break;
            }
            text_num--;
        }

        text_num--;
        Debug.Log("tn2=" + text_num);
    }

    /// <summary>
    /// Converts the read flags to the strings "0" and "1" for saving, one per script line.
    /// </summary>
    public static string[] SenddidreadNum()
    {
        string[] temp=new string[didreadnum.Length];

        for (int a = 0; a < didreadnum.Length; a++)
        {
            temp[a] = string.Empty+didreadnum[a];
        }

        return temp;
    }

    /// <summary>
    /// A null array counts as empty, and only the first min(saved, current) entries are copied, so
    /// a save from a script of a different length still loads. Each entry must parse as an int.
    /// </summary>
    public static void SendDidLoadData(string[] readedcom)
    {
        if (readedcom == null)
        {
            readedcom = new string[0];
        }
        
        for (int a = 0; a < readedcom.Length && a < didreadnum.Length; a++)
        {
            didreadnum[a] = int.Parse(readedcom[a]);
        }
    }

    /// <summary>
    /// Returns the live array itself, so a caller's changes affect the flags directly; CatchVNum
    /// swaps in a new array by reference.
    /// </summary>
    public static int[] SendVNum()
    {
        return VariableNum;
    }

    public static string[] SendVName()
    {
        return VariableName;
    }
    public static void CatchVNum(int[] num)
    {
        VariableNum = num;
    }

    public static void CatchVName(string[] name)
    {
        VariableName = name;
    }

    /// <summary>
    /// Clears backlog slots 0 to 99 the same way Start does and resets the write position.
    /// </summary>
    public static void resetlog()
    {
        for (int a = 0; a < 100; a++)
        {
            logs_vs[a] = 0;
            logs[a] = "empty";
            log_voice[a] = "empty";
        }
        log_num = 0;
    }

    /// <summary>
    /// Searches from the first line for an exact, whole-line match, and the first match wins; e.g.
    /// target "*start" matches only the line "*start". When no line matches, the index runs past
    /// the end of texts and the lookup throws.
    /// </summary>
    public static void SenarioJump(string stg)
    {
        int a = 0;
        Debug.Log("SenarioJumpTarget = " + stg);
        while (true)
        {
            if (texts[a].Equals(stg))
            {
                text_num = a;
                break;
            }
            else
            {
                a++;
            }
        }

        a = 0;
    }

    static void SelectDialog()
    {
        int a = text_num;
        int b = text_num;
        int c = 0;

        while (true)
        {
            if (texts[b].Equals("[s]"))
            {
                b++;
                break;
            }
            else
            {
                b++;
            }
        }

        string[] temp = new string[b - a];

        for (int i=a;i<b;i++)
        {
            temp[c] = texts[i];
            c++;
        }

        jumpstg = CreateDialogScript.instanse.CreateDialog(c, temp);
        CreateMessageWindowGUIScript.instanse.Callselectdialog(jumpstg);

        text_num = b-1;
    }

    /// <summary>
    /// When the ending flag is not set, text_num moves to the first line at or after the current
    /// one that contains "[endif]". An inner if/endif pair would therefore end the skip early.
    /// </summary>
    static void ConditionalClesrBranch(string name)
    {
        int a = text_num;
        if (!QSaveQLoadScript.instanse.ChackEndingFlg(name))
        {
            while (true)
            {
                if (texts[a].IndexOf("[endif]") != -1)
                {
                    text_num = a;
                    break;
                }
                else
                {
                    a++;
                }
            }
        }
    }


    /// <summary>
    /// Fills the first 200 slots only, the range VariableNamechack searches.
    /// </summary>
    static void ResetVariable()
    {
        for (int a = 0; a < 200; a++)
        {
            VariableNum[a] = 0;
            VariableName[a] = "empty";
        }
    }

    static void DebugFlgs()
    {
        string[] temp;
        char[] cr = { ' ', '=' };
        string stg;
        int a;

        stg = texts[text_num];
        temp = stg.Split(cr, System.StringSplitOptions.RemoveEmptyEntries);
        a = VariableNamechack(temp[1]);
    }

    /// <summary>
    /// The operator must have spaces around it. [eval exp="f.a += 2"] becomes "f.a  2" and then the
    /// tokens f.a and 2, while "f.a+=2" collapses to the single token "f.a2". The operator is then
    /// read from the raw line: += adds, -= subtracts and = assigns.
    /// </summary>
    static void VariableOperate()
    {
        string[] temp;
        char[] cr = { ' ', '=' };
        int num = 0;
        string stg = texts[text_num];

        stg = stg.Replace("[eval exp=\"", string.Empty);
        stg = stg.Replace("\"]", string.Empty);
        stg = stg.Replace("+=", string.Empty);
        stg = stg.Replace("-=", string.Empty);
        stg = stg.Replace("=", string.Empty);
        temp = stg.Split(cr, System.StringSplitOptions.RemoveEmptyEntries);
        int index = VariableNamechack(temp[0]);

        if (texts[text_num].Contains("+="))
        {
            // Indexes below 200 are existing variables. A name not yet known gets index 200+slot,
            // and only plain "=" registers it, e.g. index 205 stores the name and value in slot 5.
            // Adding to or subtracting from an unknown name does nothing.
            if (index < 200)
            {
                num = int.Parse(temp[1]);
                VariableNum[index] = VariableNum[index] + num;
            }
        }
        else if (texts[text_num].Contains("-="))
        {
            if (index < 200)
            {
                num = int.Parse(temp[1]);
                VariableNum[index] = VariableNum[index] - num;
            }
        }
        else if (texts[text_num].Contains("=") && index != 1000)
        {
            if (index < 200)
            {
                num = int.Parse(temp[1]);
                VariableNum[index] = num;
            }
            else
            {
                VariableName[index - 200] = temp[0];
                num = int.Parse(temp[1]);
                VariableNum[index - 200] = num;
            }
        }
    }

    /// <summary>
    /// Looks up the three variables named by tokens 1 to 3 and keeps going when the first is
    /// strictly greater than both others. Otherwise it jumps to [com2] if the third exceeds the
    /// second, else to [com1]. For example, values 5, 3, 7 jump to [com2], and 5, 3, 3 continue.
    /// </summary>
    static void VariableCompare()
    {
        int a = text_num;
        string[] temp;
        char[] cr = { ' ', '=' };
        int num = 0;
        string stg;

        stg = texts[text_num];
        stg = stg.Replace("[", string.Empty);
        stg = stg.Replace("]", string.Empty);
        temp = stg.Split(cr, System.StringSplitOptions.RemoveEmptyEntries);

        int a1 = VariableNamechack(temp[1]);
        int a2 = VariableNamechack(temp[2]);
        int a3 = VariableNamechack(temp[3]);

        if (VariableNum[a2] < VariableNum[a3])
        {
            if (VariableNum[a3] < VariableNum[a1])
            {

            }
            else
            {
                while (true)
                {
                    if (texts[a].Equals("[com2]"))
                    {
                        text_num = a;
                        break;
                    }
                    else
                    {
                        a++;
                    }
                }
            }
        }else
        {
            if (VariableNum[a2] < VariableNum[a1])
            {

            }
            else
            {
                while (true)
                {
                    if (texts[a].Equals("[com1]"))
                    {
                        text_num = a;
                        break;
                    }
                    else
                    {
                        a++;
                    }
                }
            }
        }

        a = 0;
    }

    /// <summary>
    /// When the condition fails, text_num moves to the first line at or after the current one
    /// containing "[endif]"; a nested endif would end the skip early.
    /// </summary>
    static void ConditionalBranch()
    {
        int a = text_num;
        if (!Conditional())
        {
            while (true)
            {
                if (texts[a].IndexOf("[endif]") != -1)
                {
                    text_num = a;
                    break;
                }
                else
                {
                    a++;
                }
            }
        }

        a = 0;
    }

    /// <summary>
    /// After the markers are stripped, the name and number must still be two tokens, so operators
    /// need spaces; e.g. [if exp="f.day == 3"] gives f.day and 3. The operator is then found in the
    /// raw line. An unknown name gives false.
    /// </summary>
    static bool Conditional()
    {
        string[] temp;
        char[] cr = { ' ', '=' };
        int num = 0;
        string stg = texts[text_num];

        bool rtf = false;
        stg = stg.Replace("[if exp=\"", string.Empty);
        stg = stg.Replace("\"]", string.Empty);
        stg = stg.Replace("<", string.Empty);
        stg = stg.Replace(">", string.Empty);
        stg = stg.Replace("==", string.Empty);
        stg = stg.Replace("=", string.Empty);
        temp = stg.Split(cr, System.StringSplitOptions.RemoveEmptyEntries);
        int index = VariableNamechack(temp[0]);

        if (index < 200)
        {
            num = int.Parse(temp[1]);
            if (texts[text_num].Contains("=="))
            {
                if (VariableNum[index] == num)
                {
                    rtf = true;
                }
            }
            else if (texts[text_num].Contains("<="))
            {
                if (VariableNum[index] <= num)
                {
                    rtf = true;
                }
            }
            else if (texts[text_num].Contains("<"))
            {
                if (VariableNum[index] < num)
                {
                    rtf = true;
                }
            }
            else if (texts[text_num].Contains(">="))
            {
                if (VariableNum[index] >= num)
                {
                    rtf = true;
                }
            }
            else if (texts[text_num].Contains(">"))
            {
                if (VariableNum[index] > num)
                {
                    rtf = true;
                }
            }
            else if (texts[text_num].Contains("="))
            {
                if (VariableNum[index] == num)
                {
                    rtf = true;
                }
            }
        }

       return rtf;
    }


    /// <summary>
    /// A name that is not registered returns 200 or more from VariableNamechack, which reads the
    /// upper half of VariableNum instead of a registered flag.
    /// </summary>
    public static int ReturnDay()
    {
        int index=VariableNamechack("f.day_count");
        return VariableNum[index];
    }

	public static int meter3Variable() {
		int index = VariableNamechack ("meter");
		return VariableNum [index];
	}

	public static int meter6Variable() {
		int index = VariableNamechack ("experience");
		return VariableNum [index];
	}

	public static int meter3swVariable() {
		int index = VariableNamechack ("3meter");
		return VariableNum [index];
	}
	public static int meter6swVariable() {
		int index = VariableNamechack ("6meter");
		return VariableNum [index];
	}

    /// <summary>
    /// Returns 0 to 199 for a known name, 200 plus the first free slot for a new name, and 1000
    /// when all 200 slots are in use.
    /// </summary>
    static int VariableNamechack(string stg)
    {
        for (int a = 0; a < 200; a++)
        {
            if (VariableName[a].Equals(stg))
            {
                return a;
            }
        }

        for (int a = 0; a < 200; a++)
        {
            if (VariableName[a].Equals("empty"))
            {
                return a + 200;
            }
        }

        return 1000;
    }

    /// <summary>
    /// Strips brackets and quotes, then returns the third token; e.g. [Cmap num="3"] gives Cmap,
    /// num, 3, so the result is "3".
    /// </summary>
    static string mapnum(string name)
    {
        string source = name;

        string[] result1;
        char[] splitChar = { ' ', '=' };
        source = source.Replace("[", string.Empty);
        source = source.Replace("]", string.Empty);
        source = source.Replace('\'', ' ');
        source = source.Replace('"', ' ');
        source = source.Replace('“', ' ');
        source = source.Replace('”', ' ');
        result1 = source.Split(splitChar, System.StringSplitOptions.RemoveEmptyEntries);

        return result1[2];
    }

    /// <summary>
    /// The "[" is kept, so the tokens are "[wait", "time" and the value; [wait time=500] returns
    /// "500".
    /// </summary>
    static string WaitTimeCount(string time)
    {
        string source = time;

        string[] result1;
        char[] splitChar = { ' ', '=' };
        source = source.Replace("]", string.Empty);
        source = source.Replace('\'', ' ');
        source = source.Replace('"', ' ');
        source = source.Replace('“', ' ');
        source = source.Replace('”', ' ');
        result1 = source.Split(splitChar, System.StringSplitOptions.RemoveEmptyEntries);

        return result1[2];
    }
}
