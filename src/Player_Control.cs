using UnityEngine;

/// <summary>
/// The player. Other scripts reach its Animator, Rigidbody2D and Transform through the statics set
/// in Awake.
/// </summary>
public class Player_Control : MonoBehaviour
{
    public static bool ABLE;
    public static Animator ANIME;
    public static Rigidbody2D RIGID;
    public static Transform PlayerTransform;
    public static bool Event_Trigger;
    public static bool Player_Die;
    public static int Bullet_Count;
    public static int Bullet_Max;

    public float Skill_Trigger;
    public float Skill_Trigger_Full = 1;

    [Header("SE")]
    public AudioClip SE_SkillTrigger;

    void Awake()
    {
        ANIME = GetComponent<Animator>();
        RIGID = GetComponent<Rigidbody2D>();
        PlayerTransform = transform;
        ABLE = false;
        Event_Trigger = false;
        Player_Die = false;
        // Item 8 raises the bullets to 2.
        Bullet_Max = 1;
        Bullet_Count = Bullet_Max;
    }

    public void HP_Change(int How_Much)
    {
        Player_Status.Player_HP = Mathf.Clamp(Player_Status.Player_HP + How_Much, 0, Player_Status.Player_HP_Max);
        ComponentGetter.HayUI.HP_Refresh();
    }
}
