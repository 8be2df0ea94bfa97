/*
 * Plays sound effects and fades background music through a singleton set in Awake. Fades are
 * coroutines started by name, so each fade can stop the opposite one by name before it changes the
 * volume.
 */
using UnityEngine;
using System.Collections;

public class SoundManger : MonoBehaviour {
    public static SoundManger Instance;
    public AudioSource AudioSource_SE;
    public AudioSource AudioSource_BGM;

    public AudioClip[] BgmDachi;

    public float PlayBGM_PlayTime = 0;

    public float ShelterBGM_PlayTime = 0;

    void Awake()
    {
        Instance = this;

        

    }
    public void SE_Play(AudioClip AC)
    {
        AudioSource_SE.PlayOneShot(AC);
    }

    public void BGM_FadeIn()
    {
        StartCoroutine("FadeIn");
    }
    public void BGM_FadeOut()
    {
        StartCoroutine("FadeOut");
    }

    public void BGM_Change(int Which)
    {
        StartCoroutine(ChangeBGM(BgmDachi[Which]));
        
    }

    IEnumerator FadeIn()
    {

        StopCoroutine("FadeOut");
        AudioSource_BGM.Play();
        // Volume moves 0.02 per step with at least 0.01 s between steps, so fading from 0 to 1
        // takes 50 steps.
        while (AudioSource_BGM.volume< PausePatten.BGM_Volume)
        {
          
            AudioSource_BGM.volume += 0.02f;
            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    IEnumerator FadeOut()
    {
        StopCoroutine("FadeIn");

        while (AudioSource_BGM.volume > 0)
        {
            AudioSource_BGM.volume -= 0.02f;
            yield return new WaitForSeconds(0.01f);
        }
        AudioSource_BGM.Pause();

        yield return null;
    }
    IEnumerator ChangeBGM(AudioClip Target_BGM)
    {
            
      StartCoroutine("FadeOut");

        // The new clip is set only after the volume drops below one step and a further half second
        // passes. It then restarts from 0 and fades in.
        yield return new WaitUntil(() => AudioSource_BGM.volume < 0.02f);

        yield return new WaitForSeconds(0.5f);
        PlayBGM_PlayTime = 0;
        AudioSource_BGM.clip = Target_BGM;
        AudioSource_BGM.time = 0;
        StartCoroutine("FadeIn");




        yield return null;
    }
}
