using UnityEngine;

/// <summary>
/// The run's numbers, shared as statics. Awake starts a new run at full HP.
/// </summary>
public class Player_Status : MonoBehaviour
{
    public static int Player_HP;
    public static int Player_HP_Max;
    public static int Player_HPBonus;
    public static int Gem_Have;
    public static int Score;

    public int Player_HP_Max_4input = 5;

    void Awake()
    {
        Player_HP_Max = Player_HP_Max_4input;
        Player_HP = Player_HP_Max;
        Player_HPBonus = 0;
        Gem_Have = 0;
        Score = 0;
    }
}
