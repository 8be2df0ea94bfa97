/*
 * Update adds Level_Manager.MinnaNoDeltaTime to a timer only while Muteki_ING is set, and clears
 * the flag once the timer reaches Muteki_Time_Full.
 */
using UnityEngine;

/// <summary>
/// Invincibility: MutekiTrigger turns it on for Muteki_Time_Full seconds of game time.
/// </summary>
public class Player_Muteki : MonoBehaviour
{
    public static Player_Muteki Instance;
    public static bool Muteki_ING;

    public float Muteki_Time;
    public float Muteki_Time_Full = 1f;

    void Awake()
    {
        Instance = this;
        Muteki_ING = false;
    }

    void Update()
    {
        if (!Muteki_ING)
        {
            return;
        }

        Muteki_Time += Level_Manager.MinnaNoDeltaTime;

        // With the default 1 second and a 0.25 step, the flag clears on the fourth frame.
        if (Muteki_Time >= Muteki_Time_Full)
        {
            Muteki_ING = false;
        }
    }

    public void MutekiTrigger(bool Is_Hurt)
    {
        Muteki_ING = true;
        Muteki_Time = 0;
    }
}
