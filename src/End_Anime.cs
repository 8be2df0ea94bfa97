/*
 * Plays the ending sequence. Each frame the camera is eased back to (0, 0, -10), so the offsets
 * from CameraShock_Small and CameraShock_Big fade out. During the "Credit"-tagged state, holding
 * the left mouse button plays the animator five times faster and scales fixedDeltaTime to match.
 * The other methods slow or restore time, mark the player as dead to end play, and switch or fade
 * the music.
 */
using UnityEngine;

public class End_Anime : MonoBehaviour
{

    Vector3 Camera_Velocity = Vector3.zero;
    public float Shock_Force;
    public float SmoothTime;
    public Transform CAMERA;
    public Animator ANIME;
    [Header("SE")]
    public AudioClip[] SE_Explo;
	// Use this for initialization
	void Start ()
    {

        // Starts at 0.04 rather than the 0.02 the other methods here restore.
        Time.fixedDeltaTime = 0.04f;

    }
	
	// Update is called once per frame
	void Update ()
    {

        CAMERA.localPosition = Vector3.SmoothDamp(CAMERA.localPosition, new Vector3(0, 0, -10), ref Camera_Velocity, SmoothTime);

        if(ANIME.GetCurrentAnimatorStateInfo(0).IsTag("Credit"))
        {

            if (Input.GetMouseButton(0))
            {

                ANIME.speed = 5;
                // 0.02 × 5 = 0.1, which matches the fivefold animator speed.
                Time.fixedDeltaTime = 0.02f * 5;

            }
            else
            {

                ANIME.speed = 1;
                Time.fixedDeltaTime = 0.02f;

            }

        }

    }

    void CameraShock_Small()
    {
        float x = Random.Range(-1f, 1f);
        float y = Random.Range(-1f, 1f);

        // Normalizing gives the shake a fixed length of Shock_Force in a random direction; the Big
        // variant uses three times that length.
        CAMERA.Translate(new Vector3(x, y, 0).normalized * Shock_Force);

    }

    void CameraShock_Big()
    {

        float x = Random.Range(-1.5f, 1.5f);
        float y = Random.Range(-1.5f, 1.5f);

        CAMERA.Translate(new Vector3(x, y, 0).normalized * Shock_Force * 3);

    }

    void TimeScale_Slow()
    {

        ANIME.speed = 0.6f;
        Time.timeScale = 0.6f;
        // Multiplies instead of assigning, so repeated calls compound, for example 0.02 → 0.012 →
        // 0.0072, until TimeScale_Normal resets it.
        Time.fixedDeltaTime *= 0.6f;

    }

    void TimeScale_Normal()
    {

        ANIME.speed = 1;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;

    }

    void StartCountScore()
    {

        // Both boss Update methods stop acting while Player_Die is true.
        Player_Control.Player_Die = true;

        SoundManger.Instance.BGM_FadeOut();

    }

    void Play_EarthquakeBGM()
    {

        SoundManger.Instance.BGM_Change(0);

    }

    void Play_EarthquakeBGMFadeOut()
    {

        SoundManger.Instance.BGM_FadeOut();

    }

    void Play_EndBGM()
    {

        // Plays the second entry of BgmDachi directly at full volume instead of going through
        // BGM_Change.
        SoundManger.Instance.AudioSource_BGM.clip = SoundManger.Instance.BgmDachi[1];
        SoundManger.Instance.AudioSource_BGM.volume = 1;
        SoundManger.Instance.AudioSource_BGM.Play();

    }

    void Play_Explo()
    {

        SoundManger.Instance.SE_Play(SE_Explo[Random.Range(0, SE_Explo.Length)]);

    }

}
