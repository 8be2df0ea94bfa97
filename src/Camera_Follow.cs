/*
 * Moves and rolls the camera in each physics step toward a target picked from the level direction
 * and the player position, and damps both with SmoothDamp. A shake nudges the camera in a random
 * direction and shortens the damping time. Update then counts time until Smooth_ReturnTime reaches
 * Smooth_ReturnTime_Full and sets the damping back to 0.1. Start resets the public statics
 * Rot_Target and the two limits.
 */
using UnityEngine;
using System;

public class Camera_Follow : MonoBehaviour
{
	
	private Transform My_Transform;
	public Camera MY_Camera;
	private float Rot_Velocity = 0f;
	public float Rot;
	public float Shock_Force;
	private Vector3 Move_Velocity = Vector3.zero;

	public static float Rot_Target;
	public float SmoothTime;
	public float TurnTime;
	public float Camera_X;
	public float Camera_Y;
	public float Camera_Z;
	public float Camera_ShockZ;

	public static float Limit_CameraX = 0;
	public static float Limit_CameraY = 0;
	public float Smooth_ReturnTime;
	public float Smooth_ReturnTime_Full;

	public static bool Is_1920 = false;


	void Awake ()
	{
		// Displays taller than 1921 pixels get a wider field of view.
		if (Screen.currentResolution.height > 1920 + 1) {
			MY_Camera.fieldOfView = 61;
			
		} else {
			MY_Camera.fieldOfView = 50;
		}
	}

	void Start ()
	{
		My_Transform = transform;
		Limit_CameraX = 0;
		Limit_CameraY = 0;
		Rot_Target = 0;
	}

	void Update ()
	{
		if (Smooth_ReturnTime < Smooth_ReturnTime_Full) {
			Smooth_ReturnTime += Level_Manager.MinnaNoDeltaTime;
		}
		// SmoothTime_DoReturn sets Smooth_ReturnTime to 30, which is past this < 10 check, so the
		// reset runs once per shake and not on every frame.
		if (Smooth_ReturnTime >= Smooth_ReturnTime_Full && Smooth_ReturnTime < 10f) {
			SmoothTime_DoReturn ();
		}
	}

	void SmoothTime_DoReturn ()
	{
		Smooth_ReturnTime = 30f;
		SmoothTime = 0.1f;
	}

	void FixedUpdate ()
	{
		if (!Player_Control.Player_Die) {
			CheckDirection ();
			// SmoothDamp keeps its state in these velocities between frames, so they must not be reset
			// between calls.
			Rot = Mathf.SmoothDamp (My_Transform.eulerAngles.z, Rot_Target, ref Rot_Velocity, TurnTime);
			My_Transform.rotation = Quaternion.Euler (0, 0, Rot);
			My_Transform.position = Vector3.SmoothDamp (My_Transform.position, new Vector3 (Camera_X, Camera_Y, Camera_Z), ref Move_Velocity, SmoothTime);
		}
	}

	public void Camera_Shock ()
	{
		SmoothTime = 0.075f;
		// Restarts the return timer so Update later restores SmoothTime.
		Smooth_ReturnTime = 0;
		float RanX = UnityEngine.Random.Range (-1f, 1f);
		float RanY = UnityEngine.Random.Range (-1f, 1f);
		// Normalizing makes the jump length equal Shock_Force, e.g. (0.3, -0.4) becomes (0.6,
		// -0.8) times Shock_Force.
		transform.Translate (new Vector3 (RanX, RanY, 0).normalized * Shock_Force);
	}

	void CheckDirection ()
	{
		// Directions 0 and 2 pin x to Limit_CameraX and follow the player's y until the player is
		// 6 or more units away on x, then follow x. Direction 1 pins y within a 3.5 band and
		// otherwise follows y up or down by Spawn_Wall.Prev_Dir.
		switch (Level_Manager.Level_Direction) {

		case 0:
			if (Mathf.Abs (Level_Manager.MinnaNoPlayerPosition.x - Limit_CameraX) < 6f) {
				CameraLimit_Down ();
			} else {
				CameraLimit_Right ();
			}
			break;

		case 1:
			if (Mathf.Abs (Level_Manager.MinnaNoPlayerPosition.y - Limit_CameraY) < 3.5f) {
				CameraLimit_Right ();
			} else {
				if (Spawn_Wall.Prev_Dir != 0) {
					CameraLimit_Up ();
				} else {
					CameraLimit_Down ();
				}
			}
			break;

		case 2:
			if (Mathf.Abs (Level_Manager.MinnaNoPlayerPosition.x - Limit_CameraX) < 6f) {
				CameraLimit_Up ();
			} else {
				CameraLimit_Right ();
			}
			break;
		}
	}

	void CameraLimit_Down ()
	{
		if (!Level_Manager.BossBattle) {
			Camera_X = Limit_CameraX;
			Camera_Y = Level_Manager.MinnaNoPlayerPosition.y - 1.7f;
			Camera_Z = -11;
		} else {
			Camera_X = Limit_CameraX;
			Camera_Y = Level_Manager.MinnaNoPlayerPosition.y + 1.3f;
			Camera_Z = -11;
		}
	}

	void CameraLimit_Right ()
	{ 
		if (!Level_Manager.BossBattle) {
			Camera_X = Level_Manager.MinnaNoPlayerPosition.x + 1.4f;
			Camera_Y = Limit_CameraY;
			Camera_Z = -11;
		} else {
			Camera_X = Level_Manager.MinnaNoPlayerPosition.x - 0.3f;
			Camera_Y = Limit_CameraY;
			// In boss battles on level 2 the camera sits further back.
			Camera_Z = Level_Manager.Level == 2 ? -15 : -11;
		}
	}

	void CameraLimit_Up ()
	{
		Camera_X = Limit_CameraX;
		Camera_Y = Level_Manager.MinnaNoPlayerPosition.y + 1.7f;
		Camera_Z = -11;
	}



}
