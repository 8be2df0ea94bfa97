/*
 * Runs a skill-selection booth. While the player stands in its trigger, the first Jump opens a
 * panel, Left and Right cycle through skills with wraparound, and a second Jump equips the shown
 * skill if it is unlocked. Names, costs and descriptions come from the XML asset loaded in Start,
 * so Start must run before PrintText. The static Skilling flag marks the panel as open.
 * Is_GotNewSkill, mirrored in PlayerPrefs, keeps the prompt visible until the panel has been
 * opened once.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class SkillKaban : MonoBehaviour
{
    public Animator ANIME;
    XmlDocument doc = new XmlDocument();
    public SpriteRenderer SR;
    public MeshRenderer Text;
    public TextMesh Text_text;
    public BoxCollider2D[] Collider4Player;

    public SpriteRenderer Skill_Sprite;
    public TextMesh Skill_Namae;
    public TextMesh Skill_Des;

    Transform SkillTrigger_Transform;
    public SpriteRenderer SkillTrigger_Sprite;
    public Animator SkillTrigger_ANIME;
    public Color Skill_LockColor;

    public Vector2[] SkillTrigger_Offset;
    public Vector2[] SkillTrigger_Scale;

    public static bool Skilling;

    public static bool Is_GotNewSkill;

    public int Select_Int;
    int Skill_Prev;

    void Start()
    {
        // GetInt yields 0 for a missing key, so the flag is false unless a 1 was stored.
        Is_GotNewSkill = PlayerPrefs.GetInt("Is_GotNewSkill") == 1;

        // On the very first launch no "First" key exists, so the new-skill flag is forced on and
        // "First" is written, which makes this branch run once.
        if (PlayerPrefs.HasKey("First") == false)
        {
            Is_GotNewSkill = true;
            PlayerPrefs.SetInt("Is_GotNewSkill", 1);
            PlayerPrefs.SetInt("First", 621);
        }

        SkillTrigger_Transform = SkillTrigger_Sprite.gameObject.transform;
        doc.LoadXml(Resources.Load<TextAsset>("Xmls/Skill").text);

        // An unseen new skill keeps the prompt shown, with a marker, even before the player walks
        // in.
        if (Is_GotNewSkill)
        {
            SR.enabled = true;
            Text.enabled = true;
            Text_text.text = "Skill(New!)";
        }
    }

    public bool TriggerED;


    void OnTriggerEnter2D(Collider2D COL)
    {
        if (COL.gameObject.CompareTag("Player"))
        {
            SR.enabled = true;
            Text.enabled = true;
            Player_Control.Event_Trigger = true;
            TriggerED = true;
        }
    }
    void OnTriggerExit2D(Collider2D COL)
    {
        if (COL.gameObject.CompareTag("Player"))
        {
            // While a new skill is still unseen, the prompt stays up after the player leaves.
            if (!Is_GotNewSkill)
            {
                SR.enabled = false;
                Text.enabled = false;
            }
            Player_Control.Event_Trigger = false;
            TriggerED = false;
        }
    }

    void Update()
    {
        if (!TriggerED)
        {
            return;
        }

        if (Skilling)
            Text.enabled = false;

        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            if (Player_Control.Event_Trigger == true && !Skilling)
            {
                for (int i = 0; i < Collider4Player.Length; i++)
                {
                    Collider4Player[i].enabled = true;
                }
                // The panel opens on the equipped skill, and Skill_Prev keeps it so confirming can
                // tell whether the choice changed.
                Select_Int = Player_Skill.Select_Skill;
                ANIME.SetTrigger("Trigger");
                // PrintText runs before Skilling is set, so on opening it takes its coroutine
                // branch and sets the marker at the end of the frame.
                PrintText();
                Skilling = true;

                Skill_Prev = Player_Skill.Select_Skill;

                // Opening the panel counts as seeing the new skill, and deleting the key makes the
                // next Start read the flag as false.
                Is_GotNewSkill = false;
                PlayerPrefs.DeleteKey("Is_GotNewSkill");
            }
            else if (Skilling)
            {
                // A locked skill cannot be confirmed: the press is ignored and the panel stays
                // open.
                if (Select_Int > Player_Skill.Learn_HowMuch)
                {
                    return;
                }

                for (int i = 0; i < Collider4Player.Length; i++)
                {
                    Collider4Player[i].enabled = false;
                }

                Skilling = false;
                ANIME.SetTrigger("Exit");
                Player_Skill.Select_Skill = Select_Int;
                // The cost is read from root/Skill_Charge/a plus the index, so index 2 reads node
                // a2. int.Parse throws if that text is not an integer.
                Player_Skill.SkillPow_Full = int.Parse(doc.SelectSingleNode("root").SelectSingleNode("Skill_Charge").SelectSingleNode("a" + Select_Int).InnerText);

                if (Level_Manager.Selled_Item[12])
                {
                    Player_Skill.SkillPow_Full -= 3;
                }

                // The thunder animation and charge sound play only when a different skill was
                // equipped.
                if (Skill_Prev != Player_Skill.Select_Skill)
                {
                    Player_Skill.Instance.SkillThunder_ANIME.SetTrigger("Trigger");
                    Player_Skill.Instance.PlaySE_SkillCharge();
                }
                Player_Control.ANIME.SetInteger("Skill", Player_Skill.Select_Skill);

                PlayerPrefs.SetInt("Select_Skill", Player_Skill.Select_Skill);

                PausePatten.Instance.SkillShow();
                ComponentGetter.HayUI.Skill_Refresh();

            }
        }

        if (CrossPlatformInputManager.GetButtonDown("Left") && Skilling)
        {
            // Selection wraps: with five sprites, Left from 0 goes to 4, and Right from 4 goes to
            // 0.
            if (Select_Int > 0)
                Select_Int--;
            else
            {
                Select_Int = Player_Skill.Skill_SpriteS.Length - 1;

            }
            PrintText();
            ANIME.Play("Left", 0, 0);
        }
        if (CrossPlatformInputManager.GetButtonDown("Right") && Skilling)
        {
            if (Select_Int < Player_Skill.Skill_SpriteS.Length - 1)
                Select_Int++;
            else
            {
                Select_Int = 0;

            }
            PrintText();
            ANIME.Play("Right", 0, 0);
        }
    }

    /// <summary>
    /// SkillTrigger_Offset and SkillTrigger_Scale are indexed like Skill_SpriteS, so they need at
    /// least as many entries. Index 4 shows Passive instead of a cost, and indexes above
    /// Learn_HowMuch show the locked text and tint.
    /// </summary>
    void PrintText()
    {

        Skill_Sprite.sprite = Player_Skill.Skill_SpriteS[Select_Int];


        SkillTrigger_Transform.localPosition = new Vector3(SkillTrigger_Offset[Select_Int].x, SkillTrigger_Offset[Select_Int].y, 5.4f);
        SkillTrigger_Transform.localScale = new Vector3(SkillTrigger_Scale[Select_Int].x, SkillTrigger_Scale[Select_Int].y, 1);

        Skill_Namae.text = doc.SelectSingleNode("root").SelectSingleNode("Skill_Namae").SelectSingleNode("a" + Select_Int).InnerText

                            + (" ")
                             + (Select_Int == 4 ? "<size=30><color=white>Passive</color></size>" :
                             ("<size=30><color=white>Cost : " + doc.SelectSingleNode("root").SelectSingleNode("Skill_Charge").SelectSingleNode("a" + Select_Int).InnerText + "</color></size>"));
        Skill_Des.text = Select_Int <= Player_Skill.Learn_HowMuch ? doc.SelectSingleNode("root").SelectSingleNode("Skill_Des").SelectSingleNode("a" + Select_Int).InnerText : ("--Locked--" + '\n' + "Get More Score to Unlock");
        Skill_Sprite.color = Select_Int <= Player_Skill.Learn_HowMuch ? Color.white : Skill_LockColor;

        // Switch is true when the shown skill is the one already equipped.
        if (Skilling)
        {
            SkillTrigger_ANIME.SetBool("Switch", Select_Int == Player_Skill.Select_Skill);
        }
        else
            StartCoroutine("PlayTriggerANIME");

        Shop_Manager.Instance.PlaySE_UISelect();
    }
    IEnumerator PlayTriggerANIME()
    {
        yield return new WaitForEndOfFrame();
        SkillTrigger_ANIME.SetBool("Switch", Select_Int == Player_Skill.Select_Skill);

        yield return null;
    }

}
