/*
 * Fills 8 ground spawn points and 3 enemy spawn points at random. Each ground point gets one of
 * the 4 Ground prefabs with chance 4 in 15, parented here and mirrored to the point's x-scale
 * sign. Each enemy point spawns one of the 2 enemy prefabs with chance 1 in 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ground_Spawn : MonoBehaviour {
	public List<Transform>	Spawn_Ground = new List<Transform> (8);
	public List<GameObject>	Ground = new List<GameObject> (4);
	public List<Transform>	Spawn_Enermy = new List<Transform> (3);
	public List<GameObject>	Enermy = new List<GameObject> (2);
	public void SPAWN_GROUND ()
	{
		for (int i = 0; i < 8; i++)
		{
			// Values 0–3 index Ground directly, so each prefab has a 1-in-15 chance per point.
			int Draw_Number = Random.Range (0, 15);
			//前半 為地板路徑
			if (Draw_Number < 4)
			{
				GameObject Instance = Instantiate (Ground [Draw_Number], Spawn_Ground [i].position, Quaternion.identity);
				Instance.transform.SetParent (transform);
				Vector2 S = Instance.transform.localScale;
				S.x = S.x * Mathf.Sign (Spawn_Ground [i].localScale.x);
				Instance.transform.localScale = S;
			}
		}
		for (int i = 0; i < 3; i++)
		{
			int Draw_Number = Random.Range (0, 6);
			//後半 為敵人路徑
			if (Draw_Number == 1)
			{
				int Which = Random.Range (0, 2);
				Instantiate (Enermy [Which], Spawn_Enermy[i].position, Quaternion.identity);
			}
		}
	}
}
