/*
 * A hazard that trails the player along the level direction. A coroutine checks once a second and
 * moves it to Distance behind the player. Touching it knocks the player back and, unless Save is
 * set, costs one HP. CD is a cooldown, so damage is dealt at most once per CD_Full seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chase_Platform : MonoBehaviour
{
	private Transform My_Transform;

	public int Dir;
	public float Distance;
	public float Pon_Force;
	public float Pon_Force_X;
	public bool Save;
	public bool Go_Die;

	public float CD;
	public float CD_Full = 0.2f;

	void Start ()
	{
		My_Transform = transform;
		Dir = Level_Manager.Level_Direction;
		StartCoroutine ("Hasshin");
	}

	void Update ()
	{
		// Counting stops just past CD_Full, which is enough for the CD > CD_Full test.
		if (CD <= CD_Full) {
			CD += Level_Manager.MinnaNoDeltaTime;
		}
	}

	void OnCollisionEnter2D (Collision2D COL)
	{
		GameObject Hit_GM = COL.gameObject;

		if (Hit_GM.tag == "Player") {
			if (Dir == 1) {
				Player_Control.RIGID.velocity = new Vector3 (Pon_Force * (Save ? -1 : 1), Pon_Force * 0.3f, 0);
			} else if (Dir == 0 || Dir == 2) {
				Player_Control.RIGID.velocity = new Vector3 (Pon_Force_X, Pon_Force, 0);
			}
			// Knockback happens on every contact; damage needs no invincibility and an expired
			// cooldown.
			if (!Player_Muteki.Muteki_ING && !Save && CD > CD_Full) { 
				ComponentGetter.PC.HP_Change (-1);
				Player_Control.ANIME.SetTrigger ("Hurt");
				ComponentGetter.CF.Camera_Shock ();
				CD = 0;
			}
		}
	}

	IEnumerator Hasshin ()
	{
		while (!Player_Control.Player_Die) {
			if (Dir == 1) {
				// It only moves forward, and only while the player is within 6 units across. For
				// example, with Distance 8, platform x 0 and player x 10, it moves to x 2.
				if (Level_Manager.MinnaNoPlayerPosition.x > My_Transform.position.x + Distance) {
					if (Level_Manager.MinnaNoPlayerPosition.y > My_Transform.position.y - 6) {
						if (Level_Manager.MinnaNoPlayerPosition.y < My_Transform.position.y + 6) {
							My_Transform.position = new Vector3 (Level_Manager.MinnaNoPlayerPosition.x - Distance, My_Transform.position.y, My_Transform.position.z);
						}
					}
				}

				// Once the player is more than 100 units away across, it is destroyed.
				if (Mathf.Abs (Level_Manager.MinnaNoPlayerPosition.y - My_Transform.position.y) > 100) {
					Destroy (gameObject);
				}
			} else if (Dir == 2) {
				if (Level_Manager.MinnaNoPlayerPosition.y > My_Transform.position.y + Distance) {
					if (Level_Manager.MinnaNoPlayerPosition.x > My_Transform.position.x - 6) {
						if (Level_Manager.MinnaNoPlayerPosition.x < My_Transform.position.x + 6) {
							My_Transform.position = new Vector3 (My_Transform.position.x, Level_Manager.MinnaNoPlayerPosition.y - Distance, My_Transform.position.z);
						}
					}
				}
				if (Mathf.Abs (Level_Manager.MinnaNoPlayerPosition.x - My_Transform.position.x) > 100) {
					Destroy (gameObject);
				}
			} 
			if (Go_Die && Level_Manager.BossBattle && Level_Manager.Level == 2) {
				Destroy (gameObject);
			}
			yield return new WaitForSeconds (1f);
		}
	}





}
