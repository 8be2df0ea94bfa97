/*
 * Holds the combo count as one static int shared by all scripts.
 */
using UnityEngine;

public class Player_ComboSystem : MonoBehaviour
{
    public static int Combo_Count;
}
