using UnityEngine;

/// <summary>
/// The 13 shop items' sprites, indexed like Shop.xml's a0 to a12, and the menu sounds.
/// </summary>
public class Shop_Manager : MonoBehaviour
{
    public static Shop_Manager Instance;

    public Sprite[] Selling_Sprites;

    [Header("SE")]
    public AudioClip SE_UIEnter;
    public AudioClip SE_UISelect;
    public AudioClip SE_Buy;
    public AudioClip SE_SacrificeTrigger;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySE_UIEnter()
    {
        SoundManger.Instance.SE_Play(SE_UIEnter);
    }

    public void PlaySE_UISelect()
    {
        SoundManger.Instance.SE_Play(SE_UISelect);
    }

    public void PlaySE_Buy()
    {
        SoundManger.Instance.SE_Play(SE_Buy);
    }

    public void PlaySE_SacrificeTrigger()
    {
        SoundManger.Instance.SE_Play(SE_SacrificeTrigger);
    }
}
