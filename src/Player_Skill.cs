using System.Xml;
using UnityEngine;

/// <summary>
/// The selected skill and its charge. Awake reads back the skill that SkillKaban saved and its cost
/// from Skill.xml, and the unlocked skills from the main save.
/// </summary>
public class Player_Skill : MonoBehaviour
{
    public static Player_Skill Instance;

    public static int Select_Skill;
    public static int SkillPow;
    public static int SkillPow_Full;
    public static int Learn_HowMuch;

    public Sprite[] Skill_SpriteS_4input;
    public static Sprite[] Skill_SpriteS;

    public Sprite[] SkillShow_SpriteS;
    public Animator SkillThunder_ANIME;
    public Animator CollectGem_ANIME;

    [Header("SE")]
    public AudioClip SE_SkillCharge;

    void Awake()
    {
        Instance = this;
        Skill_SpriteS = Skill_SpriteS_4input;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Xmls/Skill").text);
        Select_Skill = PlayerPrefs.GetInt("Select_Skill");
        SkillPow = 0;
        SkillPow_Full = int.Parse(doc.SelectSingleNode("root").SelectSingleNode("Skill_Charge").SelectSingleNode("a" + Select_Skill).InnerText);
        if (Level_Manager.Selled_Item[12])
        {
            SkillPow_Full -= 3;
        }

        Learn_HowMuch = PlayerPrefs.GetString("MainSave") != "" ? ToolBox.DoLoad("MainSave").Gotten_How : 0;
    }

    public void PlaySE_SkillCharge()
    {
        SoundManger.Instance.SE_Play(SE_SkillCharge);
    }

    public void CollectGem_FadeIn()
    {
        CollectGem_ANIME.Play("FadeIn", 0, 0f);
    }
}
