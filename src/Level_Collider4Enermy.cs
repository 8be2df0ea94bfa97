/*
 * Reacts to enemies and gems that collide with this level object. It can send Make_Damage, launch
 * enemies with a random horizontal side, or send PUT to return gems.
 */
using UnityEngine;

public class Level_Collider4Enermy : MonoBehaviour {
	public bool		Kill_Enermy;
	public bool		Kill_Gem;
	public bool		Give_Velocity;
	public Vector2	Velocity;
	void OnCollisionEnter2D (Collision2D COL)
	{
		GameObject Target = COL.gameObject;
		if (Target.CompareTag ("Enermy"))
		{
			if (Kill_Enermy)
			{
				Target.SendMessage ("Make_Damage", 898);
			}
			if (Give_Velocity)
			{
				Vector3 V = Velocity;
				// Flips the x component half the time, so enemies are thrown left or right.
				V.x *= Random.Range (0, 2) == 1 ? 1 : -1;
				Rigidbody2D RIGID = Target.GetComponent<Rigidbody2D> ();
				if (RIGID != null)
				{
					RIGID.velocity = V;
				}
			}
		}
		if (Target.CompareTag ("GEM"))
		{
			if (Kill_Gem && (!Gem_Bouncing.SkillIng_Charge || !Gem_Bouncing.SkillIng_Suck))
			{
				Target.SendMessage ("PUT");
			}
		}
	}
}
