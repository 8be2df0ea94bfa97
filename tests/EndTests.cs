/*
 * Plays the End scene to check the clear value it saves, its slowed and normal time scales, the
 * credits sped up while the mouse is held, and the camera shake settling. A second case stores a
 * short save string in PlayerPrefs before loading and reads it back as a GameSave. Both drive the
 * game through Play's Load and Do.
 */
using UnityEngine;
using Xunit;

/// <summary>The ending scene, and the saves that ToolBox keeps.</summary>
public class EndTests : Play
{
    [Fact]
    public void Ending_saves_GameClear_runs_the_credits_5x_while_the_mouse_is_held_and_slows_time()
    {
        Load("End");
        Assert.Equal(621, PlayerPrefs.GetInt("GameClear"));
        End_Anime end = Get<End_Anime>("End_Anime");

        Do("send End_Anime TimeScale_Slow");
        Assert.Equal(0.6f, Time.timeScale);
        // The slowed physics step is 0.04 × 0.6 = 0.024, compared to five places; TimeScale_Normal
        // must put back exactly 0.02.
        Assert.Equal(0.04f * 0.6f, Time.fixedDeltaTime, 5);
        Assert.Equal(0.6f, end.ANIME.speed);
        Do("send End_Anime TimeScale_Normal");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);

        Do("anim End_Anime Credit", "mouse down");
        Assert.Equal(5, end.ANIME.speed);
        // 0.1 is five times the normal 0.02, in step with the animation speed of 5 while the mouse
        // is held.
        Assert.Equal(0.1f, Time.fixedDeltaTime, 5);
        Do("mouse up");
        Assert.Equal(1, end.ANIME.speed);
        Assert.Equal(0.02f, Time.fixedDeltaTime);

        Do("send End_Anime CameraShock_Big");
        // The shake moves the camera about 1.5 units from its rest point (0, 0, -10), checked to
        // one decimal; two seconds later it must be back within 0.01.
        Assert.Equal(1.5f, (end.CAMERA.localPosition - new Vector3(0, 0, -10)).magnitude, 1);
        Do("wait 2");
        Assert.True((end.CAMERA.localPosition - new Vector3(0, 0, -10)).magnitude < 0.01f);
    }

    [Fact]
    public void Saves_keep_defaults_for_the_fields_that_the_saved_JSON_lacks()
    {
        // Only Prepare_Have is stored, so after the scene loads the save read back must still hold
        // 4 and carry 500 in ExpFull.
        PlayerPrefs.SetString("MainSave", "{\"Prepare_Have\":4}");
        Load();
        GameSave save = JsonUtility.FromJson<GameSave>(PlayerPrefs.GetString("MainSave"));
        Assert.Equal(4, save.Prepare_Have);
        Assert.Equal(500, save.ExpFull);
    }
}
