/*
 * Collects scene objects into static fields so other classes can reach the player controller, UI,
 * camera follower, pause handler and object pools directly. Awake finds the four controllers by
 * type, then starts a coroutine that finds each pool by its GameObject name. A started coroutine
 * runs up to its first yield at once, so the pools are assigned during Awake.
 */
using UnityEngine;
using System.Collections;

public class ComponentGetter : MonoBehaviour
{

	public string[] Enermy_Dachi_Name; 
	public static Player_Control PC;
	public static UI_Manager HayUI;
	public static Camera_Follow CF;
	public static PausePatten PauseP;

	//About ObjectPool
	public static ObjectPool Pool_RunDust;
	public static ObjectPool Pool_JumpDust;
	public static ObjectPool Pool_PlayerShadow;
	public static ObjectPool Pool_EffectSlash;
	public static ObjectPool Pool_CH;
	public static ObjectPool Pool_Level;
	public static ObjectPool Pool_Platform;
	public static ObjectPool Pool_PlatformR;
	public static ObjectPool Pool_Ruins;
	public static ObjectPool Pool_RuinsR;
	public static ObjectPool Pool_Enermy;
	public static ObjectPool Pool_Light;
	public static ObjectPool Pool_Gem;
	public static ObjectPool Pool_DmgBall;
	public static ObjectPool Pool_BluExplo1;
	public static ObjectPool Pool_BluExplo2;
	public static ObjectPool Pool_Cropse;
	/// <summary>
	/// The array has 15 fixed slots, and the loop in GetAllComponent reads one Enermy_Dachi_Name
	/// entry per slot, so that inspector array needs at least 15 names.
	/// </summary>
	public static ObjectPool[] Pool_EnermyDachi = new ObjectPool[15];

	void Awake ()
	{
		PC = FindObjectOfType<Player_Control> ();
		HayUI = FindObjectOfType<UI_Manager> ();
		CF = FindObjectOfType<Camera_Follow> ();
		PauseP = FindObjectOfType<PausePatten> ();
		StartCoroutine ("GetAllComponent");
	}

	IEnumerator GetAllComponent ()
	{
		// GameObject.Find returns null for a missing or inactive object, and calling GetComponent
		// on that throws, which stops every assignment after it.
		Pool_Light = GameObject.Find ("SwimmingPool_SunLight").GetComponent<ObjectPool> ();
		Pool_Enermy = GameObject.Find ("SwimmingPool_Enermy").GetComponent<ObjectPool> ();
		Pool_Level = GameObject.Find ("SwimmingPool_Backgorund").GetComponent<ObjectPool> ();
		Pool_PlayerShadow = GameObject.Find ("SwimmingPool_PlayerShadow").GetComponent<ObjectPool> ();
		Pool_Platform = GameObject.Find ("SwimmingPool_Platform").GetComponent<ObjectPool> ();
		Pool_Ruins = GameObject.Find ("SwimmingPool_Ruins").GetComponent<ObjectPool> ();
		Pool_JumpDust = GameObject.Find ("SwimmingPool_JumpDust").GetComponent<ObjectPool> ();
		Pool_RunDust = GameObject.Find ("SwimmingPool_RunDust").GetComponent<ObjectPool> ();
		Pool_EffectSlash = GameObject.Find ("SwimmingPool_EffectSlash").GetComponent<ObjectPool> ();
		for (int i = 0; i < Pool_EnermyDachi.Length; i++) {
			// Each name is appended to the prefix, e.g. an entry "Bat" looks up
			// "SwimmingPool_Enermy_Bat".
			Pool_EnermyDachi [i] = GameObject.Find ("SwimmingPool_Enermy_" + Enermy_Dachi_Name [i]).GetComponent<ObjectPool> ();
		}
		Pool_DmgBall = GameObject.Find ("SwimmingPool_DmgBall").GetComponent<ObjectPool> ();
		Pool_Gem = GameObject.Find ("SwimmingPool_Gem").GetComponent<ObjectPool> ();
		Pool_BluExplo1 = GameObject.Find ("SwimmingPool_BlueExplo1").GetComponent<ObjectPool> ();
		Pool_BluExplo2 = GameObject.Find ("SwimmingPool_BlueExplo2").GetComponent<ObjectPool> ();
		Pool_Cropse = GameObject.Find ("SwimmingPool_Cropse").GetComponent<ObjectPool> ();
		Pool_PlatformR = GameObject.Find ("SwimmingPool_Platform_R").GetComponent<ObjectPool> ();
		Pool_RuinsR = GameObject.Find ("SwimmingPool_Ruins_R").GetComponent<ObjectPool> ();
		Pool_CH = GameObject.Find ("SwimmingPool_CropseHit").GetComponent<ObjectPool> ();
		yield return null;
	}
}
