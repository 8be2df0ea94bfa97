/*
 * Runs a boss that moves horizontally by Speed_Move per second. In Start it flags the boss battle,
 * copies the inspector tentacle count into a static, and switches the music. While its animator is
 * in a "Chase"-tagged state and "Ded" is false, a timer reaches Action_Time_Full and Do_What picks
 * an attack: a close strike, a tentacle spawn, or a top or bottom attack set through the
 * AttackLocation integer.
 */
using UnityEngine;

public class BossHoriz : MonoBehaviour {

    Transform My_Transform;
    public Animator ANIME;
    public GameObject Tantaccal;
    public bool Is_Awaked;
    public float Action_Time, Action_Time_Full;
    public float Speed_Move;

    public int Tantaccal_Left_4Test;
    /// <summary>
    /// Static, so the count is shared by all instances; Start overwrites it from
    /// Tantaccal_Left_4Test.
    /// </summary>
    public static int Tantaccal_Left;

    [Header("SE")]
    public AudioClip SE_Charge;
    public AudioClip SE_Attack, SE_Hurt;
    // Use this for initialization
    void Start ()
    {

        My_Transform = transform;
        Level_Manager.BossBattle = true;

        Tantaccal_Left = Tantaccal_Left_4Test;

        SoundManger.Instance.BGM_Change(3);

    }
	
	// Update is called once per frame
	void Update () {

        if(PausePatten.Is_Pausing == true || Player_Control.Player_Die == true)
        {

            return;

        }

        if(ANIME.GetCurrentAnimatorStateInfo(0).IsTag("Chase") && ANIME.GetBool("Ded") == false)
        {

            if(Action_Time < Action_Time_Full)
            {

                Action_Time += Level_Manager.MinnaNoDeltaTime;

            }

            if(Action_Time >= Action_Time_Full)
            {

                Action_Time = 0;
                Do_What();

            }

        }

        if(PausePatten.Is_Pausing == false)
        {

            My_Transform.Translate(new Vector2(Speed_Move * Level_Manager.MinnaNoDeltaTime, 0));

        }

    }

    void Do_What()
    {

        // The player is less than 3.5 units ahead, or behind. Action_Time++ makes the next
        // countdown start at 1 after the reset, so the next action comes one second sooner.
        if (Level_Manager.MinnaNoPlayerPosition.x - My_Transform.position.x < 3.5f)
        {

            ANIME.SetInteger("AttackLocation", 2);
            Action_Time++;

        }
        else if(Tantaccal_Left > 0 && Random.Range(0, Tantaccal_Left) != 0)
        {

            // The spawn point is 6.5 to 11.5 units ahead and 2.8 to 3 units above or below.
            Vector3 Spawn_Pos = new Vector3(Random.Range(6.5f, 11.5f), Random.Range(2.8f, 3f) * (Random.Range(0, 2) == 0 ? 1 : -1), 0);
            GameObject Tentacle = Instantiate(Tantaccal, My_Transform.position + Spawn_Pos, Quaternion.identity);

            // A tentacle that spawns above the boss is mirrored vertically.
            if(Tentacle.transform.position.y > My_Transform.position.y)
            {

                Tentacle.transform.localScale = new Vector3(Tentacle.transform.localScale.x, Tentacle.transform.localScale.y * -1, 1);

            }

            Action_Time++;

        }
        else if(My_Transform.position.y - Level_Manager.MinnaNoPlayerPosition.y > 0 || Random.Range(0, 4) == 0)
        {

            ANIME.SetInteger("AttackLocation", 0);

        }
        else
        {

            ANIME.SetInteger("AttackLocation", 1); 

        }

    }

    void AttackLocation_Reset()
    {

        // 9 lies outside the 0..2 values that Do_What sets.
        ANIME.SetInteger("AttackLocation", 9);

    }

    void Shock()
    {

        ComponentGetter.CF.Camera_Shock();

    }
    void PlaySE_Charge()
    {

        SoundManger.Instance.SE_Play(SE_Charge);

    }

    void PlaySE_Attack()
    {

        SoundManger.Instance.SE_Play(SE_Attack);

    }

    void PlaySE_Hurt()
    {

        SoundManger.Instance.SE_Play(SE_Hurt);

    }

}
