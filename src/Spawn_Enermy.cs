/*
 * Holds one static flag, DontRunOnFirstTime_Enermy, that any script can read.
 */
using UnityEngine;

public class Spawn_Enermy : MonoBehaviour
{
    public static bool DontRunOnFirstTime_Enermy;
}
