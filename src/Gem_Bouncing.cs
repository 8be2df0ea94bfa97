/*
 * Drives a pooled gem pickup. On enable, it picks a range, a look and a launch velocity set by the
 * battle direction. Each frame it keeps its horizontal speed, flies toward the player once in
 * range or when the suck skill is active, and is collected within Min_Dis after Collect_CD_Full
 * seconds. Collection adds gems and score by size and combo, then returns the gem to the pool.
 * Floor and wall contacts bounce it with damping.
 */
using UnityEngine;

public class Gem_Bouncing : MonoBehaviour {
	public Rigidbody2D	RIGID;
	Vector3				Velocity;
	/// <summary>
	/// Keeps the last frame's velocity, because by the time OnCollisionEnter2D runs the contact has
	/// already changed RIGID.velocity.
	/// </summary>
	Vector3				Prev_V;
	Transform			My_Transform;
	Vector2				Save_Velocity;
	public SpriteRenderer	SR;
	public BoxCollider2D	COL;
	public Sprite[] Looks;
	public float Distance;
	public float Draw_Force;
	public float Fly_Force;
	public float Min_Dis;
	public bool Fly;
	[Header ("可拾取計時")]
	public float Collect_CD;
	public float Collect_CD_Full;
	
	private bool DontRunInOnEnableFirst = false;

	public static bool SkillIng_Charge;
	public static bool SkillIng_Suck;

	[Header ("SE")]
	public AudioClip SE_GotGem;

	void Awake ()
	{
		My_Transform = transform;
		// This call finds the guard unset and only sets it, so OnEnable's body runs only on later
		// enables.
		OnEnable ();
	}
	// Update is called once per frame
	void Update ()
	{
		// Starts flying when near enough after the pickup delay, unless the player is dead or the
		// charge skill is active. SkillIng_Suck starts it regardless, and the collider is turned
		// off.
		if (((My_Transform.position - Level_Manager.MinnaNoPlayerPosition).magnitude < Distance && Collect_CD >= Collect_CD_Full && !Player_Control.Player_Die && !Fly && !SkillIng_Charge) || SkillIng_Suck)
		{
			Fly = true;
			COL.enabled = false;
		} else
		{
			Move ();
		}
		if (Fly)
		{
			RIGID.velocity = (Level_Manager.MinnaNoPlayerPosition - My_Transform.position).normalized * Fly_Force;
		}
		if (Collect_CD < Collect_CD_Full)
		{
			Collect_CD += Time.deltaTime;
		}
		if ((My_Transform.position - Level_Manager.MinnaNoPlayerPosition).magnitude < Min_Dis && Collect_CD >= Collect_CD_Full && !Player_Control.Player_Die && !SkillIng_Charge)
		{
			if (SkillIng_Suck)
			{
				// Gems with an x scale of magnitude 2 are worth five times a normal one. The suck
				// skill gives 40 or 8, and combos 0–3, 4–7 and 8 give 10/2, 15/3 and 20/4. A combo
				// outside 0–8 adds nothing.
				Player_Status.Gem_Have += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 40 : 8;
				Player_Status.Score += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 40 : 8;
			} else
			{
				if (Player_ComboSystem.Combo_Count >= 0 && Player_ComboSystem.Combo_Count < 4)
				{
					Player_Status.Gem_Have += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 10 : 2;
					Player_Status.Score += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 10 : 2;
				}  else if (Player_ComboSystem.Combo_Count >= 4 && Player_ComboSystem.Combo_Count < 8)
				{
					Player_Status.Gem_Have += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 15 : 3;
					Player_Status.Score += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 15 : 3;
				}  else if (Player_ComboSystem.Combo_Count == 8)
				{
					Player_Status.Gem_Have += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 20 : 4;
					Player_Status.Score += (Mathf.Abs (My_Transform.localScale.x) == 2) ? 20 : 4;
				}
			}		
			ComponentGetter.HayUI.GemKoRe_Refresh ();
			SoundManger.Instance.SE_Play (SE_GotGem);
			Player_Skill.Instance.CollectGem_FadeIn ();	
			PUT ();
		}
		Prev_V = RIGID.velocity;
	}
	void OnEnable ()
	{
		if (!DontRunInOnEnableFirst)
		{
			DontRunInOnEnableFirst = true;
			return;
		}
		// Item 2 being sold widens the attraction range from 1.5 to 4.
		if (Level_Manager.Selled_Item [2])
		{
			Distance = 4;
		}  else
		{
			Distance = 1.5f;
		}
		Fly = false;
		Collect_CD = 0;
		COL.enabled = true;
		My_Transform.localScale = new Vector3 (My_Transform.localScale.x * (Random.Range (0, 2) == 0 ? 1 : -1), My_Transform.localScale.y, 1);
		float X = Random.Range (-1f, 1f);
		float Y = Random.Range (-0.8f, 0.8f);
		// Direction 0 throws the gem mostly downward and 2 mostly upward. Direction 1 throws it
		// rightward with x shrunk by 0.3. Any other value reuses the previous Save_Velocity. Speed
		// is Draw_Force times 0.5–1.
		switch (Level_Manager.Level_Direction_4Battle)
		{
			case 0:
				Save_Velocity = new Vector3 (X, (Y - 0.75f)).normalized * Draw_Force * Random.Range (0.5f, 1f);
				break;
			case 1:
				Save_Velocity = new Vector3 ((X + 0.75f) * 0.3f, Y).normalized * Draw_Force * Random.Range (0.5f, 1f);
				break;
			case 2:
				Save_Velocity = new Vector3 (X, (Y + 0.75f)).normalized * Draw_Force * Random.Range (0.5f, 1f);
				break;
			default:
				break;
		}
		RIGID.velocity = Save_Velocity;
		SR.sprite = Looks [Random.Range (0, Looks.Length)];
	}
	void Move ()
	{
		Velocity = RIGID.velocity;
		Velocity.x = Save_Velocity.x;
		RIGID.velocity = Velocity;
	}
	void PUT ()
	{
		if (!SkillIng_Charge)
		{
			ComponentGetter.Pool_Gem.PutBack (gameObject);
		}
	}
	void OnCollisionEnter2D (Collision2D COL)
	{
		int Layer = COL.gameObject.layer;
		if (Layer == 8 || Layer == 9)
		{
			// Side hits reverse and damp only the stored horizontal speed, which Move then
			// reapplies each frame.
			if (COL.contacts [0].normal == Vector2.left || COL.contacts [0].normal == Vector2.right)
			{
				Save_Velocity.x *= -0.8f;
			}
			if (COL.contacts [0].normal == Vector2.up)
			{
				// Floor bounces are clamped. A fall faster than 8 rebounds at 8, and one slower
				// than 3 rebounds at 3. A fall in between reflects at 0.9, so -5 becomes 4.5.
				if (Prev_V.y < -8f)
				{
					Prev_V.y = 8f;
				}
				else if (Prev_V.y > -3f)
				{
					Prev_V.y = 3f;
				}  else
				{
					Prev_V.y *= -0.9f;
				}
				RIGID.velocity = Prev_V;
			}
		}
	}
}
