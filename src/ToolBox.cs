/*
 * Shared helpers. Awake copies inspector fields into statics so the static methods can reach them,
 * so Plus_Something works only after this Awake has run. Saves are GameSave objects stored as JSON
 * strings in PlayerPrefs.
 */
using UnityEngine;

public class ToolBox : MonoBehaviour
{
    public GameObject Plus_GameObject_4input;
    public static GameObject Plus_GameObject;
    public SpriteRenderer SR_4input;
    public static SpriteRenderer SR;
    public TextMesh Textt_4input;
    public static TextMesh Textt;
    public Sprite[] Sprites_4input;
    public static Sprite[] Sprites;

    [Header("SE")]
    public AudioClip SE_Heal4input;
    public static AudioClip SE_Heal;

    public static void DoSave(string Namae, GameSave sav)
    {
        PlayerPrefs.SetString(Namae, JsonUtility.ToJson(sav));
    }

    public static GameSave DoLoad(string Namae)
    {
        GameSave t = new GameSave();
        // Overwriting a fresh GameSave leaves fields missing from the stored JSON at their
        // defaults, such as ExpFull of 500.
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(Namae), t);
        return t;
    }

    public static DailyTime WriteDailyTime(System.DateTime DT)
    {
        return new DailyTime()
        {
            Year = DT.Year,
            Month = DT.Month,
            Day = DT.Day,
            Hour = DT.Hour
        };
    }

    public static System.DateTime WriteDateTime(DailyTime DT)
    {

        // Minutes and seconds are dropped, so 14:37 round-trips as 14:00.
        return new System.DateTime(DT.Year, DT.Month, DT.Day, DT.Hour, 0, 0, 0);
    }

    void Awake()
    {
        Plus_GameObject = Plus_GameObject_4input;
        SR = SR_4input;
        Textt = Textt_4input;
        Sprites = Sprites_4input;
        SE_Heal = SE_Heal4input;
    }

    public static void Plus_Something(int Plus_What, int How_Much)
    {
        // Plus_What selects the sprite by index, so it must lie within Sprites. The text reads
        // "+5" for How_Much 5.
        SR.sprite = Sprites[Plus_What];
        Textt.text = "+" + How_Much;

        GameObject TempGameObject = Instantiate(Plus_GameObject, Level_Manager.MinnaNoPlayerPosition, Quaternion.identity);
        if (!UI_Manager.is_InTheStartShelter)
            TempGameObject.transform.SetParent(ComponentGetter.CF.gameObject.transform);

        SoundManger.Instance.SE_Play(SE_Heal);
    }
}
