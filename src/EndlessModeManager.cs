/*
 * Provides an endless-mode toggle that exists only after a "GameClear" key has been saved. Awake
 * loads the mode from PlayerPrefs and shows it. The trigger callbacks show the prompt and flag
 * Player_Control.Event_Trigger. While the player is inside, Jump flips the static Is_EndlessMode,
 * updates the label and animations through CheckSwitch, and plays an on or off sound.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class EndlessModeManager : MonoBehaviour
{
    public static EndlessModeManager Instance;
    public GameObject Ruins;

    public Animator ANIME, ANIME_SkillThunder;

    public MeshRenderer Text_MR;
    public TextMesh Text_T;
    public SpriteRenderer SR;

    public static bool Is_EndlessMode;
    public static int EndlessMode_Level, EndlessMode_EnermyBuff;

    public bool Is_Enter;
    [Header("SE")]
    public AudioClip SE_SkillThunder;

    void Awake()
    {

        if(PlayerPrefs.HasKey("GameClear") == false)
        {

            // Destroy takes effect at the end of the frame, so the return stops the rest of Awake
            // from running.
            Destroy(gameObject);

            return;

        }

        Ruins.SetActive(false);

        Instance = this;

        // A missing key reads as 0, which means off.
        Is_EndlessMode = PlayerPrefs.GetInt("Is_EndlessMode") == 1;

        CheckSwitch();

    }

    void OnTriggerEnter2D(Collider2D COL)
    {

        if(COL.gameObject.CompareTag("Player"))
        {

            Text_MR.enabled = true;
            SR.enabled = true;
            Is_Enter = true;
            Player_Control.Event_Trigger = true;

        }

    }

    void OnTriggerExit2D(Collider2D COL)
    {

        if (COL.gameObject.CompareTag("Player"))
        {

            Text_MR.enabled = false;
            SR.enabled = false;
            Is_Enter = false;
            Player_Control.Event_Trigger = false;

        }

    }

    void Update()
    {
        if (Is_Enter == false)
        {

            return;

        }

        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {

            // Presses are ignored while the thunder animation plays, so the toggle cannot flip in
            // the middle of it.
            if(ANIME_SkillThunder.GetCurrentAnimatorStateInfo(0).IsTag("Playing"))
            {

                return;

            }

            Is_EndlessMode = !Is_EndlessMode;

            CheckSwitch();

            if (Is_EndlessMode == true)
            {

                SoundManger.Instance.SE_Play(SE_SkillThunder);

            }
            else
            {

                SoundManger.Instance.SE_Play(PausePatten.Instance.SE_Pause);

            }

        }

    }

    void CheckSwitch()
    {

        if(Is_EndlessMode == true)
        {

            Text_T.text = "Endless On";
            // Restarts the state from time 0 on every call.
            ANIME.Play("Trigger", 0, 0);
            ANIME_SkillThunder.SetTrigger("Trigger");

        }
        else
        {

            Text_T.text = "Endless Off";
            ANIME.Play("Defual", 0, 0);

        }

    }

}
