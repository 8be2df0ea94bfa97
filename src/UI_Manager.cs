/*
 * Drives the HUD from static game state: each Refresh method reads values held by other classes
 * and writes them into the widgets of Now_UI, so callers must refresh after changing that state.
 * Awake picks the bottom layout; Start then fills every display once, locks player control and
 * marks the game as not started. Update waits for the first Jump, Left or Right press to begin.
 * HintChange builds the stage-clear banner from the level counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
public class UI_Manager : MonoBehaviour
{

    /// <summary>
    /// One layout's HUD widgets. Now_UI is a copy of one of the three, since a struct is copied on
    /// assignment, though the widget references still point to the same objects.
    /// </summary>
    [System.Serializable]
    public struct Status
    {
        public Image HP_Image;
        public Text HP_Text;
        public Text HP_Text_Inside;
        public Animator HP_Light;
        public Image HPBonus_Image;
        public Image AttackTime_Image;
        public Text AttackTime_Text;
        public Text AttackTime_Text_Inside;
        public Animator AtttackTime_Light;
        public Text GemKoRe;
        public Image Combo_Image;
        public Image[] SkillFill;
        public Animator SkillText;
        public Image SkillCharge;
        public Animator SkillThunder_ANIME;
    }

    public Status Status_Down;
    public Status Status_Right;
    public Status Status_Up;
    [HideInInspector]
    public Status Now_UI;
    public Text Hint;

    public Animator ScreenLight;

    public Animator ANIME;

    public Animator Logo;

    public static bool is_Start;

    public static bool is_InTheStartShelter;


    void Awake()
    {
        Now_UI = Status_Down;
    }

    void Start()
    {

        HP_Refresh();
        HPBonus_Refresh();
        AttackTime_Refresh();
        GemKoRe_Refresh();
        SkillCharge_Refresh();
        is_Start = false;
        is_InTheStartShelter = true;
        Player_Control.ABLE = false;
        // The Logo field is replaced by a lookup of an object named Logo, whatever the inspector
        // held.
        Logo = GameObject.Find("Logo").GetComponent<Animator>();

    }

    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump") ||
            CrossPlatformInputManager.GetButtonDown("Left") ||
            CrossPlatformInputManager.GetButtonDown("Right"))
        {
            // Only the first press starts the game; later presses are ignored once is_Start is
            // true.
            if (!is_Start)
            {
                Player_Control.ANIME.Play("StandUp");
                Logo.SetTrigger("Start");

                is_Start = true;
            }
        }
    }

    public void HP_Refresh()
    {

        Now_UI.HP_Text.text = Player_Status.Player_HP + "/" + Player_Status.Player_HP_Max;

        Now_UI.HP_Text_Inside.text = Now_UI.HP_Text.text;
        // The float cast avoids integer division: 3 of 4 HP fills 0.75 instead of 0.
        Now_UI.HP_Image.fillAmount = (float)Player_Status.Player_HP / Player_Status.Player_HP_Max;

        if (Player_Status.Player_HP <= 0)
        {
            End();
        }

    }
    public void HPBonus_Refresh()
    {
        // Each bonus point fills a quarter, so four points fill the image.
        Now_UI.HPBonus_Image.fillAmount = 0.25f * Player_Status.Player_HPBonus;
    }

    public void Combo_Refresh()

    {

        // Eight combos fill the bar.
        Now_UI.Combo_Image.fillAmount = Player_ComboSystem.Combo_Count / 8f;

    }

    public void AttackTime_Refresh()
    {
        if (Player_Control.Bullet_Count >= Player_Control.Bullet_Max)
            Now_UI.AtttackTime_Light.Play("UILight_AttackTime", 0, 0);
        Now_UI.AttackTime_Text.text = string.Empty + Player_Control.Bullet_Count;

        Now_UI.AttackTime_Text_Inside.text = Now_UI.AttackTime_Text.text;
        Now_UI.AttackTime_Image.fillAmount = (float)Player_Control.Bullet_Count / Player_Control.Bullet_Max;
    }

    public void GemKoRe_Refresh()
    {
        int TempInt = 0;
        float Temp = Player_Status.Gem_Have;
        Now_UI.GemKoRe.text = string.Empty;
        // Counts the digits after the first, then pads with zeros to four digits. For 57 that is
        // one extra digit, two zeros and "0057"; 0 gives "0000".
        while (Temp * 0.1f >= 1)
        {
            TempInt += 1;
            Temp *= 0.1f;
        }
        for (int i = 0; i < 3 - TempInt; i++)
        {
            Now_UI.GemKoRe.text += "0";
        }

        Now_UI.GemKoRe.text += Player_Status.Gem_Have;
    }

    public void ScreenLight_Refresh(bool Is_Hurt)
    {
        if (Is_Hurt)
        {
            ScreenLight.Play("HurtLight", 0, 0);
        }
        else
        {
            ScreenLight.Play("ScreenLight", 0, 0);
        }
    }

    public void Skill_Refresh()
    {

        // Skill 4 is passive: the bar shows full, the second fill is empty, and no charge ratio is
        // computed.
        if (Player_Skill.Select_Skill == 4)
        {
            Now_UI.SkillFill[0].fillAmount = 1;
            Now_UI.SkillFill[1].fillAmount = 0;
            Now_UI.SkillText.SetBool("Passive", true);
            Now_UI.SkillText.SetTrigger("Set2Passive");

            return;

        }
        else
            Now_UI.SkillText.SetBool("Passive", false);

        Now_UI.SkillFill[0].fillAmount = (float)Player_Skill.SkillPow / Player_Skill.SkillPow_Full;
        Now_UI.SkillFill[1].fillAmount = Now_UI.SkillFill[0].fillAmount;

        // When charged, the second fill is cleared and the Full and thunder flags are set.
        if (Player_Skill.SkillPow >= Player_Skill.SkillPow_Full)
        {
            Now_UI.SkillThunder_ANIME.SetBool("Switch", true);
            Now_UI.SkillText.SetBool("Full", true);
            Now_UI.SkillFill[1].fillAmount = 0;
        }
        else
        {
            Now_UI.SkillThunder_ANIME.SetBool("Switch", false);
            Now_UI.SkillText.SetBool("Full", false);
        }



    }

    public void SkillCharge_Refresh()
    {
        // The passive skill leaves the charge meter unchanged.
        if (Player_Skill.Select_Skill == 4)
            return;
        Now_UI.SkillCharge.fillAmount = ComponentGetter.PC.Skill_Trigger / ComponentGetter.PC.Skill_Trigger_Full;
    }

    public void HintChange()
    {
        int TempLevel = Level_Manager.Level;
        int TempLevel_Progress = Level_Manager.Level;

        // Level_Progress_ARY holds the next stage, so the cleared stage is one less, and 0 wraps
        // to stage 3 of the previous level. Level 4 at progress 1 shows "3-3 Clear, Next 4-1".
        int TempStage = Level_Manager.Level_Progress_ARY - 1;
        int TempStage_Progress = Level_Manager.Level_Progress_ARY;

        if (TempStage == 0)
        {
            TempLevel -= 1;
            TempStage = 3;
        }

        // Level 3 at progress 1 is shown as clearing 2-4 rather than 2-3.
        if (Level_Manager.Level == 3 && Level_Manager.Level_Progress_ARY == 1)
        {
            TempLevel = 2;
            TempStage = 4;
        }

        // Level 5, level 2 at progress 4, and level 10 get fixed banners. Every banner holds five
        // line breaks in total.
        if (Level_Manager.Level == 5)
            Hint.text = 4 + "-" + 3 + " <size=75>Clear</size>" + '\n' +
                        "<size=140>WARNING!</size>" + '\n' +
                        '\n' + '\n' + '\n';
        else if (Level_Manager.Level == 2 && Level_Manager.Level_Progress_ARY == 4)
            Hint.text = 2 + "-" + 3 + " <size=75>Clear</size>" + '\n' +
                       "<size=140>WARNING!!</size>" + '\n' +
                       '\n' + '\n' + '\n';
        else if (Level_Manager.Level == 10)
            Hint.text = "Endless - " + EndlessModeManager.EndlessMode_Level + '\n' +
                        " <size=75>Clear</size>" + '\n' + '\n' + '\n' + '\n';
        else
            Hint.text = TempLevel + "-" + TempStage + " <size=75>Clear</size>" + '\n' +
                        "<size=75>Next</size> " + TempLevel_Progress + "-" + TempStage_Progress + '\n' +
                        '\n' + '\n' + '\n';

    }

    public void End()
    {
        // HP_Refresh calls this once HP reaches 0, and it only sets Player_Die.
        Player_Control.Player_Die = true;
    }

    public void Victory()
    {
        ScreenLight.SetTrigger("Victory");
    }
}
