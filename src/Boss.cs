/*
 * Runs a boss that wakes once the player is more than 20 units below it. While the player stays
 * within 6 units horizontally, it descends and acts every 4 seconds of game time. Each action
 * starts a volley: Shoot clears the order, then Update picks a not-yet-used cannon every
 * Time_Dis_Max, charges each picked cannon for one second, and fires a pooled damage ball.
 * Shooting ends once the third picked cannon fires. The remaining small methods shake the camera,
 * clear the Slash flag, nudge the boss's position and play sounds.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

    Transform My_Transform;
    public Animator ANIME;
    public Animator[] Cannon;
    public Transform[] Cannon_Transform;
    /// <summary>
    /// Applied once per frame, not scaled by delta time; at 60 fps, 0.04 is about 2.4 units per
    /// second.
    /// </summary>
    public float Move_Speed = 0.04f;
    public float[] Cannon_Timer = new float[3];
    public bool[] Cannon_Start = new bool[3];
    public float Time_Dis, Time_Dis_Max;
    public float ActionRe_Time;

    public bool Shooting;

    public int Draw_Number;
    /// <summary>
    /// 9 marks a slot that has no cannon yet, because it lies outside 0..2.
    /// </summary>
    public int[] Cannon_Order = new int[3];
    /// <summary>
    /// The number of cannons picked so far in the current volley, from 0 to 3.
    /// </summary>
    public int Progress;


    public bool On;

    [Header("SE")]
    public AudioClip[] SE_StepS;
    public AudioClip[] SE_ShootS;
    public AudioClip SE_Charge;
    public AudioClip SE_Attack;
    public AudioClip SE_Hurt;
    // Use this for initialization
    void Start ()
    {

        My_Transform = transform;

    }
	
	// Update is called once per frame
	void Update () {

        if(PausePatten.Is_Pausing == true || Player_Control.Player_Die == true)
        {

            return;

        }

        // The player is kept below the boss: if the player is above it, the player is placed 1
        // unit under it.
        if(Level_Manager.MinnaNoPlayerPosition.y > My_Transform.position.y)
        {

            Player_Control.PlayerTransform.position = new Vector3(Player_Control.PlayerTransform.position.x,My_Transform.position.y - 1, Player_Control.PlayerTransform.position.z);

        }

        // Once set, On is not cleared anywhere in this class.
        if((My_Transform.position.y - Level_Manager.MinnaNoPlayerPosition.y > 20) && On == false)
        {

            On = true;
            ANIME.SetTrigger("Live");
            Level_Manager.BossBattle = true;
            SoundManger.Instance.BGM_Change(3);

        }

        if (On == true)
        {

            // Outside this 12-unit-wide band the boss neither acts nor moves.
            if(Level_Manager.MinnaNoPlayerPosition.x > My_Transform.position.x - 6f)
            {

                if (Level_Manager.MinnaNoPlayerPosition.x < My_Transform.position.x + 6f)
                {

                    if(ActionRe_Time < 4f)
                    {

                        ActionRe_Time += Level_Manager.MinnaNoDeltaTime;

                    }

                    if(ActionRe_Time >= 4f)
                    {

                        ActionRe_Time = 0f;

                        DoWhat();

                    }

                    if (Shooting == true)
                    {

                        if (ANIME.GetCurrentAnimatorStateInfo(0).IsTag("Die") == false)
                        {

                            // Time_Dis stops advancing at Progress 3, so a volley never picks a
                            // fourth cannon.
                            if (Time_Dis <= Time_Dis_Max && Progress < 3)
                            {

                                Time_Dis += Level_Manager.MinnaNoDeltaTime;

                            }

                            if (Time_Dis > Time_Dis_Max)
                            {

                                // Redraws until the cannon is unused. For example, with the order
                                // [2, 0] at Progress 2, only 1 is accepted.
                                Draw_Number = Random.Range(0, 3);

                                if (Progress == 1)
                                {

                                    while (Draw_Number == Cannon_Order[0])
                                    {

                                        Draw_Number = Random.Range(0, 3);

                                    }

                                }

                                if (Progress == 2)
                                {

                                    while (Draw_Number == Cannon_Order[0] || Draw_Number == Cannon_Order[1])
                                    {

                                        Draw_Number = Random.Range(0, 3);

                                    }

                                }

                                Cannon_Order[Progress] = Draw_Number;
                                Cannon_Start[Draw_Number] = true;
                                Cannon[Draw_Number].Play("Fire");

                                if (Progress < 3)
                                {

                                    Progress++;

                                }

                                Time_Dis = 0;

                            }

                            // Each started cannon fires once its own timer passes 1 second.
                            for (int i = 0; i < 3; i++)
                            {

                                if (Cannon_Start[i] == true)
                                {

                                    if (Cannon_Timer[i] <= 1)
                                    {

                                        Cannon_Timer[i] += Level_Manager.MinnaNoDeltaTime;

                                    }

                                    if (Cannon_Timer[i] > 1)
                                    {

                                        ComponentGetter.Pool_DmgBall.GetOne(Cannon_Transform[i].position, Cannon_Transform[i].rotation, new Vector3(0.8f, 0.8f, 8f));

                                        Cannon_Start[i] = false;
                                        Cannon_Timer[i] = 0;

                                        // The volley ends only when the last picked cannon fires.
                                        if (i == Cannon_Order[2])
                                        {

                                            Shooting = false;

                                        }

                                        PlaySE_Shoot();

                                    }

                                }

                            }

                        }

                    }

                    My_Transform.Translate(new Vector2(0, -Move_Speed));
                }
            }

        }

	}

    void DoWhat()
    {

        Shoot();

        // Adds a slash when the boss is less than 5 units above the player.
        if (My_Transform.position.y - Level_Manager.MinnaNoPlayerPosition.y < 5)
        {

            ANIME.SetBool("Slash", true);

        }

    }

    void Shoot()
    {

        Shooting = true;
        Progress = 0;
        for (int i = 0; i < 3; i++)
        {

            Cannon_Order[i] = 9;

        }

    }

    void Shock()
    {

        if (Player_Control.Player_Die == false)
        {

            ComponentGetter.CF.Camera_Shock();

        }

    }

    void Slash_False()
    {

        ANIME.SetBool("Slash",false);

    }

    public void Back()
    {

        // At the default speed of 0.04 this moves the boss up 1 unit; Foward moves it down 1.2
        // units.
        My_Transform.Translate(0, Move_Speed * 25, 0);

    }

    public void Foward()
    {

        My_Transform.Translate(0, -Move_Speed * 30, 0);

    }

    void PlaySE_Step()
    {

        SoundManger.Instance.SE_Play(SE_StepS[Random.Range(0, SE_StepS.Length)]);

    }

    void PlaySE_Charge()
    {

        SoundManger.Instance.SE_Play(SE_Charge);

    }

    void PlaySE_Attack()
    {

        SoundManger.Instance.SE_Play(SE_Attack);
    }

    void PlaySE_Shoot()
    {

        SoundManger.Instance.SE_Play(SE_ShootS[Random.Range(0, SE_ShootS.Length)]);

    }

    void PlaySE_Hurt()
    {

        SoundManger.Instance.SE_Play(SE_Hurt);

    }

}
