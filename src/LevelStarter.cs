/*
 * Starts a run when the player touches this trigger. It copies any non-empty quick save into the
 * main save, starts the level animation and timer, and restarts the level BGM. In endless mode it
 * jumps to level 10. It then destroys the start shelter and itself, so it fires once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStarter : MonoBehaviour {
	public Animator	Canvas_ANIME;
	public Score_Counter SC;
	public GameObject Start_Shelter;
	public Text LevelHint;
	void OnTriggerEnter2D (Collider2D COL)
	{
		if (COL.gameObject.tag == "Player")
		{
			if (PlayerPrefs.GetString ("QuickSave") != string.Empty)
			{
				ToolBox.DoSave ("MainSave", ToolBox.DoLoad ("QuickSave"));
			}
			Canvas_ANIME.Play ("LevelStart");
			SC.Start_CountTime = true;

			SoundManger.Instance.AudioSource_BGM.time = 0;
			SoundManger.Instance.AudioSource_BGM.volume = PausePatten.BGM_Volume;
			SoundManger.Instance.AudioSource_BGM.clip = SoundManger.Instance.BgmDachi [1];
			SoundManger.Instance.AudioSource_BGM.Play ();

			if (EndlessModeManager.Is_EndlessMode)
			{
				LevelHint.text = "Endless Mode" + "\n" + "Start";
				Level_Manager.Level = 10;
			}
			// Stores the mode as 1 or 0 so later loads can read it from PlayerPrefs.
			PlayerPrefs.SetInt ("Is_EndlessMode", EndlessModeManager.Is_EndlessMode ? 1 : 0);
			Destroy (Start_Shelter);
			Destroy (gameObject);
		}
	}
}
