using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts share static state, so the cases run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each case starts with empty PlayerPrefs (kept in memory, never in a file), the statics that no
/// scene resets put back as at a new start, a fixed random seed, and the printed lines collected.
/// </summary>
public abstract class Play
{
    protected readonly List<string> Seen = new List<string>();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Host.Out = Seen.Add;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        Ad_Manager.Is_Ading = false;
        PausePatten.Is_Pausing = false;
        EndlessModeManager.Is_EndlessMode = false;
        Player_ComboSystem.Combo_Count = 0;
        Random.InitState(7);
    }

    protected static void Load(string scene = "Main")
    {
        Runner.Load(scene);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Runner.Do(line);
        }
    }

    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }
}
