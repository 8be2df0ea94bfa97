using UnityEngine;

/// <summary>
/// LevelStarter sets Start_CountTime when the level begins.
/// </summary>
public class Score_Counter : MonoBehaviour
{
    public bool Start_CountTime;
}
