/*
 * Runs a roadside menu where a player standing in this trigger presses Jump to open a four-option
 * panel: open a gate with a key, claim a daily bonus, watch a rewarded ad, or exit. The trigger
 * callbacks set TriggerED through Switch_Status, and Update reads input only while it is set. The
 * static Is_Ading flag marks the panel as open, so Jump then confirms the choice through DoWhat
 * instead of reopening. Left and Right keep Select_Int within 0..3, and every change redraws the
 * panel through PrintTextS. Keys are stored in PlayerPrefs under "KeyHave" and the next bonus time
 * as JSON under "NextDailyTime"; both rewards go through GetAdReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

public class Ad_Manager : MonoBehaviour
{

    /// <summary>
    /// Passed to Advertisement.Initialize as its test-mode flag.
    /// </summary>
    public bool TestMod;
    public GameObject Gate;
    public GameObject Ruins;

    public Animator ANIME_Camrea, ANIME_Gate, ANIME_Reward, ANIME_AdSpriteTrigger;

    /// <summary>
    /// Enabled while the panel is open and disabled again when it closes, through
    /// Switch_Collider4Player.
    /// </summary>
    public BoxCollider2D[] Collider4Player;

    public MeshRenderer Text;
    public SpriteRenderer SR;

    public bool TriggerED;
    /// <summary>
    /// Static, so one value is shared by every Ad_Manager.
    /// </summary>
    public static bool Is_Ading;

    public int Key_Have;
    /// <summary>
    /// Set only in memory once a key is spent; unlike the key count it is not written to
    /// PlayerPrefs.
    /// </summary>
    public bool Is_OpenED;

    public TextMesh Text_Have;
    public TextMesh Text_Des;

    public bool Able_DailyBonus;
    public DailyTime NextDailyTime, NowDailyTime;
    public DateTime NextDailyTime_Use4Compare;

    /// <summary>
    /// Indexes 0..2 are the per-option sprites, and 3 and 4 are used as light sprites, so the array
    /// needs at least five entries.
    /// </summary>
    public Sprite[] SpriteS_AdPatten;

    public Transform AdPatten_SpriteLightTransform, AdPatten_PointLightTransform;
    public SpriteRenderer AdPatten_Sprite, AdPatten_SpriteLight;
    /// <summary>
    /// Indexed by Select_Int 0..2 only, because the Exit option returns before these lookups.
    /// </summary>
    public Vector3[] AdPatten_LightPos, AdPatten_LightScale, AdPatten_PointLightPos;

    /// <summary>
    /// 0 = gate, 1 = daily bonus, 2 = advert, 3 = exit.
    /// </summary>
    public int Select_Int;
    public string DailyLeftHour;
    [Header("SE")]
    public AudioClip SE_GateOpen;

    void OnTriggerEnter2D(Collider2D COL)
    {

        if (COL.gameObject.CompareTag("Player"))
        {

            Switch_Status(true);

        }

    }

    void OnTriggerExit2D(Collider2D COL)
    {

        if (COL.gameObject.CompareTag("Player"))
        {

            Switch_Status(false);

        }

    }

    void Awake()
    {


    }

    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", TestMod);

        // A missing key reads as 0.
        Key_Have = PlayerPrefs.GetInt("KeyHave", 0);
    }

    void Update()
    {
        if (TriggerED == false)
        {

            return;

        }

        // Jump both opens the panel and confirms the current selection.
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {

            if (Is_Ading == false)
            {

                // Opening always starts on the gate option and shows a fresh key count.
                ANIME_Camrea.SetTrigger("Open");
                Switch_Collider4Player(true);
                Is_Ading = true;
                Select_Int = 0;
                // Read again on every opening: another shrine may have spent or added keys.
                Key_Have = PlayerPrefs.GetInt("KeyHave", 0);
                PrintTextS();
                Text.enabled = false;

            }
            else
            {

                DoWhat();

            }

            // The same UI sound plays whether Jump opened the panel or confirmed a choice.
            Shop_Manager.Instance.PlaySE_UIEnter();

        }

        if (Is_Ading == true)
        {

            if (CrossPlatformInputManager.GetButtonDown("Left"))
            {

                // This return leaves Update, so a Right press in the same frame is ignored while
                // the selection is at 0.
                if (Select_Int <= 0)
                {

                    return;

                }

                Select_Int--;
                PrintTextS();
                ANIME_Camrea.Play("Ad_LeftArrow");
                Shop_Manager.Instance.PlaySE_UISelect();

            }

            if (CrossPlatformInputManager.GetButtonDown("Right"))
            {

                if (Select_Int >= 3)
                {

                    return;

                }

                Select_Int++;
                PrintTextS();
                ANIME_Camrea.Play("Ad_RightArrow");
                Shop_Manager.Instance.PlaySE_UISelect();

            }

        }

    }

    /// <summary>
    /// Calls CountDailyTime first so that Able_DailyBonus and NextDailyTime are current before any
    /// text is built.
    /// </summary>
    void PrintTextS()
    {

        Text_Have.text = "have: <color=white>" + Key_Have + "</color>";

        CountDailyTime();

        // Only the hour parts are compared, and minutes are ignored. For example, now 22 and next
        // 6 gives 24 - 22 + 6 = 8; now 6 and next 22 gives 16; equal hours show 24.
        if (DateTime.Now.Hour == NextDailyTime.Hour)
        {
            DailyLeftHour = "24";
        }
        else if (DateTime.Now.Hour > NextDailyTime.Hour)
        {

            DailyLeftHour = (24 - DateTime.Now.Hour + NextDailyTime.Hour).ToString();

        }
        else
        {
            DailyLeftHour = (NextDailyTime.Hour - DateTime.Now.Hour).ToString();

        }

        switch (Select_Int)
        {

            case 0:

                if (Is_OpenED == true)
                {

                    Text_Des.text = "<color=#818181FF>Opened</color>";

                }
                else if (Key_Have > 0)
                {

                    Text_Des.text = "Open the Gate";

                }
                else
                {

                    Text_Des.text = "<color=#818181FF>No Key!</color>";

                }

                AdPatten_SpriteLight.sprite = SpriteS_AdPatten[4];

                // If the animator is not active, the Play call is deferred to the end of the frame
                // through PlayTriggerAnime.
                if (ANIME_AdSpriteTrigger.isActiveAndEnabled == true)
                {

                    if (Is_OpenED == true)
                    {

                        ANIME_AdSpriteTrigger.Play("AdSprite_Start", 0, 0f);

                    }
                    else
                    {

                        ANIME_AdSpriteTrigger.Play("Defual", 0, 0f);

                    }

                }
                else
                {

                    StartCoroutine(PlayTriggerAnime());

                }

                break;

            case 1:

                if (Able_DailyBonus == true)
                {

                    Text_Des.text = "Daily Bonus" + '\n' + "Get <color=white>3 Keys</color>";

                }
                else
                {

                    Text_Des.text = "<color=#818181FF>Daily Bonus" + '\n' + "(" + DailyLeftHour + " hr Left)</color>";

                }


                AdPatten_SpriteLight.sprite = SpriteS_AdPatten[3];

                if (Able_DailyBonus == true)
                {
                    ANIME_AdSpriteTrigger.Play("AdSprite_Start", 0, 0f);
                }
                else
                {
                    ANIME_AdSpriteTrigger.Play("Defual", 0, 0f);
                }

                break;

            case 2:

                Text_Des.text = "Watch Advert" + '\n' + "Get <color=white>3 Keys</color>";
                AdPatten_SpriteLight.sprite = SpriteS_AdPatten[3];
                ANIME_AdSpriteTrigger.Play("AdSprite_Start", 0, 0f);

                break;

            case 3:

                Text_Des.text = "Exit";
                // Exit clears the main sprite, and the return below skips the per-index sprite and
                // light arrays.
                AdPatten_Sprite.sprite = null;
                ANIME_AdSpriteTrigger.Play("Defual", 0, 0f);

                break;
        }

        if (Select_Int == 3)
        {

            return;

        }
        else
        {
            // Reached only for 0..2, which places the option's sprite and both lights from the
            // matching array entries.
            AdPatten_Sprite.sprite = SpriteS_AdPatten[Select_Int];

            AdPatten_SpriteLightTransform.localPosition = AdPatten_LightPos[Select_Int];

            AdPatten_SpriteLightTransform.localScale = AdPatten_LightScale[Select_Int];

            AdPatten_PointLightTransform.localPosition = AdPatten_PointLightPos[Select_Int];
        }

    }

    void DoWhat()
    {

        switch (Select_Int)
        {

            case 0:

                // A refused choice plays the pause sound and leaves the panel open.
                if (Is_OpenED == true || Key_Have <= 0)
                {

                    SoundManger.Instance.SE_Play(PausePatten.Instance.SE_Pause);

                    return;

                }

                // A successful opening closes the panel the same way Exit does, then spends one
                // key and saves the new count at once.
                ANIME_Gate.SetTrigger("UnBlock");
                ANIME_Camrea.SetTrigger("Close");
                Switch_Collider4Player(false);
                Is_Ading = false;
                Text.enabled = true;
                Is_OpenED = true;

                Key_Have--;
                PlayerPrefs.SetInt("KeyHave", Key_Have);

                SoundManger.Instance.SE_Play(SE_GateOpen);

                break;

            case 1:

                if (Able_DailyBonus == true)
                {

                    // The panel stays open; GetAdReward redraws it so the option turns grey.
                    GetAdReward(true);

                }
                else
                {

                    SoundManger.Instance.SE_Play(PausePatten.Instance.SE_Pause);

                }

                break;

            case 2:

                // The ad runs in a coroutine, and its keys arrive later through AdCallBack while
                // the panel stays open.
                ShowAd("rewardedVideo");

                break;

            case 3:

                ANIME_Camrea.SetTrigger("Close");
                Switch_Collider4Player(false);
                Is_Ading = false;
                Text.enabled = true;

                break;

        }

    }

    /// <summary>
    /// Shows or hides the prompt and tells Player_Control that an event trigger is active.
    /// </summary>
    void Switch_Status(bool Input_bool)
    {

        SR.enabled = Input_bool;
        Text.enabled = Input_bool;
        Player_Control.Event_Trigger = Input_bool;
        TriggerED = Input_bool;

    }

    void Switch_Collider4Player(bool Input_bool)
    {

        for (int i = 0; i < Collider4Player.Length; i++)
        {

            Collider4Player[i].enabled = Input_bool;

        }

    }

    /// <summary>
    /// Sets Able_DailyBonus to true when the current time has reached the saved next-bonus time.
    /// </summary>
    void CountDailyTime()
    {

        if (PlayerPrefs.HasKey("NextDailyTime") == false)
        {

            // On the first run a time 1000 days in the past is stored, so the bonus is available
            // at once.
            NextDailyTime = ToolBox.WriteDailyTime(DateTime.Now.AddDays(-1000d));

            PlayerPrefs.SetString("NextDailyTime", JsonUtility.ToJson(NextDailyTime));

        }

        // The value is always read back from PlayerPrefs, so it matches what GetAdReward last
        // saved.
        NextDailyTime = JsonUtility.FromJson<DailyTime>(PlayerPrefs.GetString("NextDailyTime"));

        NextDailyTime_Use4Compare = ToolBox.WriteDateTime(NextDailyTime);

        Able_DailyBonus = DateTime.Compare(DateTime.Now, NextDailyTime_Use4Compare) >= 0;

    }

    void ShowAd(string zone = "")
    {

        StartCoroutine(CheckAd(zone));

    }

    IEnumerator CheckAd(string zone = "")
    {

        // Turns an empty zone into null before it reaches IsReady and Show.
        if (string.Equals(zone, string.Empty))
        {

            zone = null;

        }

        ShowOptions SO = new ShowOptions();

        SO.resultCallback = AdCallBack;

        // Polls once per frame with no timeout for as long as the ad is not ready.
        while (!Advertisement.IsReady(zone))
        {

            yield return null;

        }

        Advertisement.Show(zone, SO);

        // Music and game time are frozen while the ad shows. Coroutines that yield null still
        // resume at timeScale 0, which lets the loop below keep polling.
        SoundManger.Instance.AudioSource_BGM.volume = 0;
        SoundManger.Instance.AudioSource_BGM.Pause();
        Time.timeScale = 0;

        while (Advertisement.isShowing)
        {

            yield return null;

        }

        // Volume comes from PausePatten.BGM_Volume and timeScale is set to 1, not to whatever
        // values they held before the ad.
        SoundManger.Instance.AudioSource_BGM.volume = PausePatten.BGM_Volume;
        SoundManger.Instance.AudioSource_BGM.Play();
        Time.timeScale = 1;

    }

    /// <summary>
    /// For a daily claim, the next bonus time is set to now plus one day. A claim at 20:00 unlocks
    /// again at 20:00 the next day, and meanwhile PrintTextS shows "24 hr Left". Each reward adds 3
    /// keys and saves them.
    /// </summary>
    void GetAdReward(bool Is_Daily)
    {

        if (Is_Daily)
        {

            Able_DailyBonus = false;
            PlayerPrefs.SetString("NextDailyTime", JsonUtility.ToJson(ToolBox.WriteDailyTime(DateTime.Now.AddDays(1))));

        }

        ANIME_Reward.SetTrigger("Get");

        Key_Have += 3;

        PlayerPrefs.SetInt("KeyHave", Key_Have);

        PrintTextS();

        Shop_Manager.Instance.PlaySE_Buy();

    }

    /// <summary>
    /// Only a finished ad gives keys; a skipped or failed ad plays the pause sound.
    /// </summary>
    void AdCallBack(ShowResult result)
    {

        switch (result)
        {

            case ShowResult.Finished:

                GetAdReward(false);

                break;

            case ShowResult.Skipped:

                SoundManger.Instance.SE_Play(PausePatten.Instance.SE_Pause);

                break;

            case ShowResult.Failed:

                SoundManger.Instance.SE_Play(PausePatten.Instance.SE_Pause);

                break;

        }

    }

    IEnumerator PlayTriggerAnime()
    {

        yield return new WaitForEndOfFrame();

        if (Is_OpenED == true)
        {

            ANIME_AdSpriteTrigger.Play("AdSprite_Start", 0, 0f);

        }
        else
        {

            ANIME_AdSpriteTrigger.Play("Defual", 0, 0f);

        }

    }



}
