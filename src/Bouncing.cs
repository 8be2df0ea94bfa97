/*
 * When the player touches this object while falling or at rest and alive, it launches them upward,
 * refills bullets to Bullet_Max and plays effects; objects marked as platforms then deactivate.
 */
using UnityEngine;

public class Bouncing : MonoBehaviour
{

	public float Bounc_Force;

	[HideInInspector]
	public bool Is_Platform;

	void OnCollisionEnter2D (Collision2D COL)
	{
		if (COL.gameObject.tag == "Player") {

			// Contacts while the player is rising are ignored.
			if (Player_Control.RIGID.velocity.y <= 0 && !Player_Control.Player_Die) {
				Player_Control.RIGID.velocity = new Vector2 (0, Bounc_Force);
				Player_Control.Bullet_Count = Player_Control.Bullet_Max;
				Player_Control.ANIME.Play ("Big_Rotating", 0, 0f);
				Player_Muteki.Instance.MutekiTrigger (false);
				SoundManger.Instance.SE_Play (ComponentGetter.PC.SE_SkillTrigger);
				if (Is_Platform) {
					gameObject.SetActive (false);
				}
			}
		}
	}
}
