/*
 * Holds three public static fields, an integer, a float and a flag, and declares no methods.
 */
using UnityEngine;

public class Spawn_Wall : MonoBehaviour
{
    public static int Prev_Dir;
    public static float Shelter_SpawnPos;
    public static bool Hajime;
}
