/*
 * Runs the in-game pause menu and applies the stored UI and audio settings. Start loads button
 * alpha and the SE and BGM volumes from PlayerPrefs into shared static fields, then pushes them to
 * the buttons and the SoundManger audio sources. Update opens the menu on the Pause button when no
 * shop, rest, bag, skill or death state is active, moves Now_Select with Left and Right, and
 * confirms with Jump through DoOption. What_Now picks which list the arrows walk: 0 is the pause
 * list, 1 the option list, and 2 to 4 the alpha, SE and BGM value lists. Setting values are kept
 * with a +0.01 offset that the *_Change methods strip before use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class PausePatten : MonoBehaviour
{
  
    /// <summary>
    /// Points at the most recently awakened instance; set in Awake.
    /// </summary>
    public static PausePatten Instance;

    
    [Header("手動匯入Obj")]
    public Animator ANIME;
    public Image[] Necklace_GemPos;
    public Image[] ButtonS;
    public Image SkillShow_Img;
    public Text Option_Text;
    public Text Pause_Text;
    public Text Pause_PreText;


    [Header("手動匯入Info")]
    public int[] Necklace_Order;
    public string[] Option_String;
    public string[] Pause_String;
    /// <summary>
    /// Labels for the value settings; index n stands for a stored value of n*0.1+0.01 when n is at
    /// most 10.
    /// </summary>
    public string[] Integer;


    [Header("狀態")]
    public int Now_Select;
    /// <summary>
    /// Static, so it is shared across instances; it is true from GamePause until GameStart.
    /// </summary>
    public static bool Is_Pausing = false;
    /// <summary>
    /// Stored with +0.01 so a chosen zero (0.01) differs from the 0 that PlayerPrefs.GetFloat
    /// returns for a missing key; for example, 0.51 is applied as 0.50.
    /// </summary>
    public static float Button_Alpha;
    public static float SE_Volume;
    public static float BGM_Volume;
    public bool PlayerControlLocker = false;
    public bool Is_End;


    [Header("SE")]
    public AudioClip SE_Pause;


    /// <summary>
    /// Menu state: 0 pause list, 1 option list, 2 button alpha, 3 SE volume, 4 BGM volume; DoOption
    /// sets it and Update reads it to pick the list.
    /// </summary>
    public int What_Now = 0;


    void Awake()
    {
        Instance = this;
    }
    
	void Start ()
    {
        //音量
        if (PlayerPrefs.GetFloat("SE_Volume") == 0)
        {
            PlayerPrefs.SetFloat("SE_Volume", 1.01f);
        }
        if (PlayerPrefs.GetFloat("BGM_Volume") == 0)
        {
            PlayerPrefs.SetFloat("BGM_Volume", 1.01f);
        }
        SE_Volume = PlayerPrefs.GetFloat("SE_Volume");
        BGM_Volume = PlayerPrefs.GetFloat("BGM_Volume");
        SEVolume_Change(SE_Volume);
        BGMVolume_Change(BGM_Volume);


        //結束的場合
        if (Is_End)
        {
            SE_Volume = 1f;
            BGM_Volume = 1f;
            SEVolume_Change(SE_Volume);
            BGMVolume_Change(BGM_Volume);
            PlayerPrefs.SetInt("GameClear", 621);
            return;
        }
        // Time.timeScale is 0 while paused, so the menu animator has to run on unscaled time to
        // keep animating.
        ANIME.updateMode = AnimatorUpdateMode.UnscaledTime;


        //菜單常規
        Necklace_Reset();        
        //菜單按鈕透明度
        if (PlayerPrefs.GetFloat("Button_Alpha") == 0)
        {
            PlayerPrefs.SetFloat("Button_Alpha", 1.01f);
        }
        Button_Alpha = PlayerPrefs.GetFloat("Button_Alpha");
        ButtonAlpha_Change(Button_Alpha);
    }
    

	void Update()
    {
        //結束的場合
        if (Is_End)
        {
            return;
        }


        //暫停解離
		if (CrossPlatformInputManager.GetButtonDown("Pause")
            && !Event_System.Shopping && !Event_System.Resting
            && !Kaban_Chan.Bagging && !SkillKaban.Skilling
            && !Player_Control.Player_Die && !Is_Pausing
            && ComponentGetter.CF.gameObject.activeSelf)
        {
            // normalizedTime >= 1 means HayUI's current layer-0 animation has played through at
            // least once, so pausing waits for it to finish.
            if (ComponentGetter.HayUI.ANIME.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                if (!UI_Manager.is_InTheStartShelter)
                {
                    GamePause();
                }
            }            
        }


        //菜單常規
        if (Is_Pausing)
        {
            //左鍵
            if (CrossPlatformInputManager.GetButtonDown("Left"))
            {
                ANIME.Play("LeftArrow", 0, 0f);
                // Moving the arrows away from a Restart confirmation hides the prefix label.
                if (Option_Text.text == "Sure?")
                {
                    Pause_PreText.enabled = false;
                }


                // Cases 0 and 1 only change the shown label; cases 2 to 4 also apply the value
                // live, so a change is seen or heard before DoOption's default case saves it. Left
                // stops at index 0.
                switch (What_Now)
                {
                    case 0:
                        if (Now_Select > 0)
                        {
                            Now_Select--;
                        }
                        Print_Option(Pause_String[Now_Select]);
                        break;


                    case 1:
                        if (Now_Select > 0)
                        {
                            Now_Select--;
                        }
                        Print_Option(Option_String[Now_Select]);
                        break;


                    case 2:
                        if (Now_Select > 0)
                        {
                            Now_Select--;
                        }
                        Print_Option(Integer[Now_Select]);
                        // Only indices 0 to 10 map to values; for example, index 3 gives 0.31,
                        // which is applied as 0.30.
                        if (Now_Select <= 10)
                        {
                            Button_Alpha = Now_Select * 0.1f + 0.01f;
                            ButtonAlpha_Change(Button_Alpha);
                        }
                        break;


                    case 3:
                        if (Now_Select > 0)
                        {
                            Now_Select--;
                        }
                        Print_Option(Integer[Now_Select]);
                        if (Now_Select <= 10)
                        {
                            SE_Volume = Now_Select * 0.1f + 0.01f;
                            SEVolume_Change(SE_Volume);
                        }
                        break;


                    case 4:
                        if (Now_Select > 0)
                        {
                            Now_Select--;
                        }
                        Print_Option(Integer[Now_Select]);
                        if (Now_Select <= 10)
                        {
                            BGM_Volume = Now_Select * 0.1f + 0.01f;
                            BGMVolume_Change(BGM_Volume);
                        }
                        break;
                }
            }            
            //右鍵
            if (CrossPlatformInputManager.GetButtonDown("Right"))
            {
                ANIME.Play("RightArrow", 0, 0f);
                if (Option_Text.text == "Sure?")
                {
                    Pause_PreText.enabled = false;
                }


                switch (What_Now)
                {
                    case 0:
                        // Right stops at the last index of the current list.
                        if (Now_Select < Pause_String.Length - 1)
                        {
                            Now_Select++;
                        }
                        Print_Option(Pause_String[Now_Select]);
                        break;


                    case 1:
                        if (Now_Select < Option_String.Length - 1)
                        {
                            Now_Select++;
                        }
                        Print_Option(Option_String[Now_Select]);
                        break;


                    case 2:
                        if (Now_Select < Integer.Length - 1)
                        {
                            Now_Select++;
                        }
                        Print_Option(Integer[Now_Select]);
                        if (Now_Select <= 10)
                        {
                            Button_Alpha = Now_Select * 0.1f + 0.01f;
                            ButtonAlpha_Change(Button_Alpha);
                        }
                        break;


                    case 3:
                        if (Now_Select < Integer.Length - 1)
                        {
                            Now_Select++;
                        }
                        Print_Option(Integer[Now_Select]);
                        if (Now_Select <= 10)
                        {
                            SE_Volume = Now_Select * 0.1f + 0.01f;
                            SEVolume_Change(SE_Volume);
                        }
                        break;


                    case 4:
                        if (Now_Select < Integer.Length - 1)
                        {
                            Now_Select++;
                        }
                        Print_Option(Integer[Now_Select]);
                        if (Now_Select <= 10)
                        {
                            BGM_Volume = Now_Select * 0.1f + 0.01f;
                            BGMVolume_Change(BGM_Volume);
                        }
                        break;
                }
            }
            //確定
            if (CrossPlatformInputManager.GetButtonDown("Jump"))
            {
                // The label text itself selects the action, so DoOption's case strings have to
                // match the Pause_String and Option_String entries exactly.
                DoOption(Pause_Text.text);
            }
        }
        
	}

    //打印選項
    void Print_Option(string What)
    {
        // Every arrow press plays the select sound, even when the index is clamped at an end and
        // the label does not change.
        Pause_Text.text = What;
        Shop_Manager.Instance.PlaySE_UISelect();
    }

    //執行選項
    void DoOption(string What)
    {
        switch (What)
        {
            case "Resume":
                GameStart();
                break;


            case "Restart":
                // Option_Text and Pause_Text are the one option label, so the next Jump confirms
                // through the "Sure?" case.
                Option_Text.text = "Sure?";
                Pause_PreText.enabled = true;
                Pause_PreText.text = "Restart";
                break;


            case "Sure?":
                GameStart();
                // Resumes time first, then fires the Restart trigger on the animator found by name
                // under Canvas at confirm time.
                GameObject.Find("Canvas").transform.FindChild("StartANIME").GetComponent<Animator>().SetTrigger("Restart");
                break;


            case "Option":
                What_Now = 1;
                Now_Select = 0;
                Option_Text.text = Option_String[0];
                Pause_PreText.enabled = true;
                Pause_PreText.text = What;
                break;


            case "Button Alpha":
                What_Now = 2;
                // Reverses the n*0.1+0.01 encoding: 0.51*10 = 5.1 truncates to 5, and the default
                // 1.01 gives 10.
                Now_Select = (int)(Button_Alpha * 10);
                Option_Text.text = Integer[Now_Select];
                Pause_PreText.enabled = true;
                Pause_PreText.text = What;
                break;


            case "SE Volume":
                What_Now = 3;
                Now_Select = (int)(SE_Volume * 10);
                Option_Text.text = Integer[Now_Select];
                Pause_PreText.enabled = true;
                Pause_PreText.text = What;
                break;


            case "BGM Volume":
                What_Now = 4;
                Now_Select = (int)(BGM_Volume * 10);
                Option_Text.text = Integer[Now_Select];
                Pause_PreText.enabled = true;
                Pause_PreText.text = What;
                break;
            

            case "Back":
                // Returns to the pause list with index 2 preselected, whatever was selected
                // before.
                Now_Select = 2;
                Pause_Text.text = Pause_String[Now_Select];
                What_Now = 0;
                Pause_PreText.enabled = false;
                break;


            default:
                // Reached when a value label is confirmed in states 2 to 4. The value already
                // applied live is saved, then the option list reopens at What_Now-2; for example,
                // SE volume (3) returns to Option_String[1].
                if (What_Now == 2)
                {
                    PlayerPrefs.SetFloat("Button_Alpha", Button_Alpha);
                }
                if (What_Now == 3)
                {
                    PlayerPrefs.SetFloat("SE_Volume", SE_Volume);
                }
                if (What_Now == 4)
                {
                    PlayerPrefs.SetFloat("BGM_Volume", BGM_Volume);
                }

                Now_Select = What_Now - 2;
                Pause_Text.text = Option_String[Now_Select];
                What_Now = 1;
                Pause_PreText.enabled = true;
                Pause_PreText.text = "Option";
                break;
        }


        // Runs after every branch, so Resume and value confirms also play the selected animation
        // and the enter sound.
        ANIME.Play("Pause_Selected", 0, 0f);
        Shop_Manager.Instance.PlaySE_UIEnter();
    }

    //菜單開啟
    void GamePause()
    {
        // Freezes game time and player input, resets the cursor to the first pause entry and
        // pauses only the BGM source.
        Is_Pausing = true;
        Time.timeScale = 0f;
        Player_Control.ABLE = false;
        ANIME.Play("Pause_FadeIn");
        PlayerControlLocker = true;
        Now_Select = 0;
        Print_Option(Pause_String[0]);
        PlaySE_Pause();
        SoundManger.Instance.AudioSource_BGM.Pause();
    }

    //菜單關閉
    void GameStart()
    {
        // Restores time, but returns control to the player only when UI_Manager.is_Start is true.
        Is_Pausing = false;
        Time.timeScale = 1f;
        if(UI_Manager.is_Start)
        {
            Player_Control.ABLE = true;
        }        
        ANIME.SetTrigger("Defual");
        SoundManger.Instance.AudioSource_BGM.UnPause();
    }

    //項鍊添加
    public void Necklace_Add(Sprite Gem_Sprite)
    {
        // The slot comes from the current Selled_HowMuch count through Necklace_Order, so repeated
        // calls with an unchanged count write to the same slot. SetNativeSize sizes the image to
        // the sprite's pixels.
        Image Pos = Necklace_GemPos[Necklace_Order[Event_System.Selled_HowMuch]];
        Pos.enabled = true;
        Pos.sprite = Gem_Sprite;
        Pos.SetNativeSize();
        Necklace_GemPos[Necklace_Order[Event_System.Selled_HowMuch]] = Pos;
    }
    //項鍊重製
    void Necklace_Reset()
    {
        // Hides every gem slot except the one whose object is named "Gem (7)", which keeps its
        // scene state.
        foreach (Image GemPos in Necklace_GemPos)
        {
            if (GemPos.gameObject.name == "Gem (7)")
            {
                continue;
            }
            else
            {
                GemPos.enabled = false;
            }
        }        
    }



    //按鈕的透明度ＵＰＤＡＴＥ
    void ButtonAlpha_Change(float Alpha)
    {
        // The -0.01 offset strips the storage encoding; at 0 or below no offset is applied, so the
        // result is not pushed below zero.
        float Alpha_Offset = -0.01f;
        if (Alpha <= 0)
        {
            Alpha_Offset = 0f;
        }

        for(int i = 0; i < ButtonS.Length; i++)
        {
            // The colour is rebuilt whole because Image.color returns a struct copy whose alpha
            // can't be set in place.
            ButtonS[i].color = new Color(ButtonS[i].color.r, ButtonS[i].color.g, ButtonS[i].color.b, Button_Alpha + Alpha_Offset);            
        }
    }   
    //設定ＳＥ音量
    void SEVolume_Change(float Volume)
    {
        // Same offset rule as the button alpha: stored 0.51 plays at 0.50, and stored 1.01 at
        // 1.00.
        float Volume_Offset = -0.01f;
        if(Volume <= 0)
        {
            Volume_Offset = 0f;
        }
        SoundManger.Instance.AudioSource_SE.volume = Volume + Volume_Offset;        
    }
    //設定ＢＧＭ音量
    void BGMVolume_Change(float Volume)
    {
        float Volume_Offset = -0.01f;
        if (Volume <= 0)
        {
            Volume_Offset = 0f;            
        }
        SoundManger.Instance.AudioSource_BGM.volume = Volume + Volume_Offset;        
    }



    //技能展示的播放
    public void SkillShow()
    {
        // Shows the sprite for the currently selected skill from Player_Skill's list, resized to
        // its native size.
        SkillShow_Img.sprite = Player_Skill.Instance.SkillShow_SpriteS[Player_Skill.Select_Skill];
        SkillShow_Img.SetNativeSize();
    }


    //SE播放
    void PlaySE_Pause()
    {
        SoundManger.Instance.SE_Play(SE_Pause);
    }
}
