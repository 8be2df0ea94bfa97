/*
 * Moves the player between a level and a shelter through a trigger. Entering swaps to the shelter
 * camera and event and resumes the shelter BGM from its saved time. Exiting swaps back, saves that
 * time and fades the music out. A coroutine destroys the whole hierarchy once the player is over
 * 130 units away on either axis.
 */
using UnityEngine;
using System.Collections;

public class Level_EnterShelter : MonoBehaviour {
	Transform	My_Transform;
	public Transform Spawn;
	public bool Jump;
	public float Jump_Force;
	public GameObject Main_Camera;
	public GameObject Shelter_Camera;
	public GameObject Event;
	public bool Enter_or_Exit;
	public bool Is_Start;

	/// <summary>
	/// Static and set true by Level_Manager.Awake, so only the first exit in a run enables the main
	/// camera and ComponentGetter.CF.
	/// </summary>
	public static bool Is_First;

	void Start ()
	{
		My_Transform = transform;
		Main_Camera = FindObjectOfType<Camera_Follow> ().gameObject;
		StartCoroutine ("Die");
	}

	void OnTriggerEnter2D (Collider2D COL)
	{
		if (Player_Control.Player_Die)
		{
			return;
		}
		if (COL.CompareTag ("Player"))
		{
			// Places the player at Spawn before the cameras switch, on both entry and exit.
			Player_Control.PlayerTransform.position = Spawn.position;
			if (Enter_or_Exit)
			{				
				Main_Camera.SetActive (false);
				Shelter_Camera.SetActive (true);
				Event.SetActive (true);
				UI_Manager.is_InTheStartShelter = Is_Start;
				SoundManger.Instance.AudioSource_BGM.clip = SoundManger.Instance.BgmDachi [0];
				SoundManger.Instance.AudioSource_BGM.time = SoundManger.Instance.ShelterBGM_PlayTime;
				SoundManger.Instance.AudioSource_BGM.Play ();
				SoundManger.Instance.BGM_FadeIn ();
			}  else
			{				
				Main_Camera.SetActive (true);
				Shelter_Camera.SetActive (false);
				Event.SetActive (false);
				UI_Manager.is_InTheStartShelter = !Is_Start;
				if (Is_First)
				{
					Main_Camera.GetComponent<Camera> ().enabled = true;
					ComponentGetter.CF.enabled = true;
					Is_First = false;
				}
				if (Jump)
				{
					Player_Control.RIGID.velocity = new Vector3 (0, Jump_Force);
				}
				
				// Saves the shelter track's position so the next entry resumes from there instead
				// of restarting.
				SoundManger.Instance.ShelterBGM_PlayTime = SoundManger.Instance.AudioSource_BGM.time;
				SoundManger.Instance.BGM_FadeOut ();
			}
			ComponentGetter.HayUI.ScreenLight_Refresh (false);
		}
	}
	IEnumerator Die ()
	{
		while (true)
		{
			// Checked every 2 seconds rather than each frame. A shelter 131 units away on x alone
			// is destroyed.
			if (Mathf.Abs (My_Transform.position.x - Level_Manager.MinnaNoPlayerPosition.x) > 130f || 
				Mathf.Abs (My_Transform.position.y - Level_Manager.MinnaNoPlayerPosition.y) > 130f)
			{
				Destroy (My_Transform.root.gameObject);
			}
			yield return new WaitForSeconds (2);
		}
	}
}
