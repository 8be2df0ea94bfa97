/*
 * Swaps the HUD between three screen layouts with slide animations; UI_Status and UI_Button use
 * index 0 for down, 1 for right and 2 for up. Each coroutine waits 3 seconds, then slides the
 * current layout's status and button panels out with steps that grow 14% per tick and parks them
 * at 9999,9999. It then rotates the pause and score panels, points HayUI.Now_UI at the new status
 * set and refreshes every HUD value. Finally it slides the new pair in from 300 and 400 units away
 * with shrinking steps. All four coroutines share the step and done fields.
 */
using System.Collections;
using UnityEngine;

public class UI_Roatate : MonoBehaviour
{
    public static UI_Roatate Instance;

    public RectTransform[] UI_Status;
    public RectTransform[] UI_Button;
    public RectTransform Patten_Pause;
    public RectTransform Patten_Score;


    /// <summary>
    /// Per-tick step sizes for the status (1) and button (2) panels; all four coroutines share
    /// them, so two running at once would overwrite each other's steps.
    /// </summary>
    private float Transform_Force_1;
    private float Transform_Force_2;
    /// <summary>
    /// Set when each panel passes its target; a loop runs until both are set, so the slower panel
    /// decides how long the slide lasts.
    /// </summary>
    private bool Is_Done_1;
    private bool Is_Done_2;


    void Awake()
    {
        Instance = this;
    }


    /// <summary>
    /// Redraws every HayUI element after Now_UI changes, so the new layout is filled from current
    /// state before it slides in.
    /// </summary>
    void UI_RefreshAll()
    {
        ComponentGetter.HayUI.AttackTime_Refresh();
        ComponentGetter.HayUI.Combo_Refresh();
        ComponentGetter.HayUI.GemKoRe_Refresh();
        ComponentGetter.HayUI.HP_Refresh();
        ComponentGetter.HayUI.HPBonus_Refresh();
        ComponentGetter.HayUI.Skill_Refresh();
    }


    /// <summary>
    /// Moves from layout 0 to layout 1 and rotates the pause and score panels to 270 degrees.
    /// </summary>
    IEnumerator UIRotate_DownToRight()
    {
        // WaitForSeconds runs on scaled time, so this delay and every tick stall while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(3f);
        Transform_Force_1 = 1f;
        Transform_Force_2 = 1f;
        Is_Done_1 = false;
        Is_Done_2 = false;
        // Outgoing slide: steps of 1, 1.14, 1.30, 1.48 and so on grow until the status panel
        // passes y 300 and the button panel passes y -400; each tick waits at least 0.01 s.
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[0].transform.localPosition.y < 300f)
            {
                UI_Status[0].Translate(new Vector3(0f, Transform_Force_1, 0f));
                Transform_Force_1 *= 1.14f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[0].transform.localPosition.y > -400f)
            {
                UI_Button[0].Translate(new Vector3(0f, -Transform_Force_2, 0f));
                Transform_Force_2 *= 1.14f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        // Parking at 9999,9999 keeps the panels out of view while only their position changes.
        UI_Status[0].localPosition = new Vector3(9999f, 9999f, 0f);
        UI_Button[0].localPosition = new Vector3(9999f, 9999f, 0f);


        yield return new WaitForSeconds(0.1f);
        // The swap happens while both layouts are parked off-screen, so the rotation and the
        // Now_UI change are never seen mid-slide.
        Patten_Pause.rotation = Quaternion.Euler(0f, 0f, 270f);
        Patten_Score.rotation = Quaternion.Euler(0f, 0f, 270f);
        ComponentGetter.HayUI.Now_UI = ComponentGetter.HayUI.Status_Right;
        UI_RefreshAll();
        Is_Done_1 = false;
        Is_Done_2 = false;
        // The incoming pair starts on opposite sides of the target: status 300 to the right,
        // buttons 400 to the left.
        UI_Status[1].localPosition = new Vector3(300f, 0f, 0f);
        UI_Button[1].localPosition = new Vector3(-400f, 0f, 0f);
        // Incoming steps shrink by 0.81 and 0.78 each tick; the sums 60/(1-0.81) ≈ 316 and
        // 90/(1-0.78) ≈ 409 just exceed the 300 and 400 gaps, and the floor of 1 keeps the last
        // steps moving.
        Transform_Force_1 = 60f;
        Transform_Force_2 = 90f;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[1].transform.localPosition.x > 0f)
            {
                UI_Status[1].Translate(new Vector3(-Transform_Force_1, 0f, 0f));
                Transform_Force_1 = Transform_Force_1 < 1f ? 1f : Transform_Force_1 * 0.81f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[1].transform.localPosition.x < 0f)
            {
                UI_Button[1].Translate(new Vector3(Transform_Force_2, 0f, 0f));
                Transform_Force_2 = Transform_Force_2 < 1f ? 1f : Transform_Force_2 * 0.78f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        // The last step can overshoot past 0, so both panels are snapped exactly to the origin.
        UI_Status[1].localPosition = Vector2.zero;
        UI_Button[1].localPosition = Vector2.zero;
        yield return null;
    }


    /// <summary>
    /// Mirrors the routine above: layout 1 leaves along x, layout 2 enters along y, and the panels
    /// rotate to 180 degrees.
    /// </summary>
    IEnumerator UIRotate_RightToUp()
    {
        yield return new WaitForSeconds(3f);
        Transform_Force_1 = 1f;
        Transform_Force_2 = 1f;
        Is_Done_1 = false;
        Is_Done_2 = false;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[1].transform.localPosition.x < 300f)
            {
                UI_Status[1].Translate(new Vector3(Transform_Force_1, 0f, 0f));
                Transform_Force_1 *= 1.14f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[1].transform.localPosition.x > -400f)
            {
                UI_Button[1].Translate(new Vector3(-Transform_Force_2, 0f, 0f));
                Transform_Force_2 *= 1.14f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[1].localPosition = new Vector3(9999f, 9999f, 0f);
        UI_Button[1].localPosition = new Vector3(9999f, 9999f, 0f);


        yield return new WaitForSeconds(0.1f);
        Patten_Pause.rotation = Quaternion.Euler(0f, 0f, 180f);
        Patten_Score.rotation = Quaternion.Euler(0f, 0f, 180f);
        ComponentGetter.HayUI.Now_UI = ComponentGetter.HayUI.Status_Up;
        UI_RefreshAll();
        Is_Done_1 = false;
        Is_Done_2 = false;
        // Layout 2 enters with the status panel from below and the buttons from above.
        UI_Status[2].localPosition = new Vector3(0f, -300f, 0f);
        UI_Button[2].localPosition = new Vector3(0f, 400f, 0f);
        Transform_Force_1 = 60f;
        Transform_Force_2 = 90f;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[2].transform.localPosition.y < 0f)
            {
                UI_Status[2].Translate(new Vector3(0f, Transform_Force_1, 0f));
                Transform_Force_1 = Transform_Force_1 < 1f ? 1f : Transform_Force_1 * 0.81f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[2].transform.localPosition.y > 0f)
            {
                UI_Button[2].Translate(new Vector3(0f, -Transform_Force_2, 0f));
                Transform_Force_2 = Transform_Force_2 < 1f ? 1f : Transform_Force_2 * 0.78f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[2].localPosition = Vector2.zero;
        UI_Button[2].localPosition = Vector2.zero;
        yield return null;
    }



    /// <summary>
    /// Returns from layout 1 to layout 0 with the panels at 0 degrees, reversing
    /// UIRotate_DownToRight.
    /// </summary>
    IEnumerator UIRotate_RightToDown()
    {
        yield return new WaitForSeconds(3f);
        Transform_Force_1 = 1f;
        Transform_Force_2 = 1f;
        Is_Done_1 = false;
        Is_Done_2 = false;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[1].transform.localPosition.x < 300f)
            {
                UI_Status[1].Translate(new Vector3(Transform_Force_1, 0f, 0f));
                Transform_Force_1 *= 1.14f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[1].transform.localPosition.x > -400f)
            {
                UI_Button[1].Translate(new Vector3(-Transform_Force_2, 0f, 0f));
                Transform_Force_2 *= 1.14f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[1].localPosition = new Vector3(9999f, 9999f, 0f);
        UI_Button[1].localPosition = new Vector3(9999f, 9999f, 0f);


        yield return new WaitForSeconds(0.1f);
        Patten_Pause.rotation = Quaternion.Euler(0f, 0f, 0f);
        Patten_Score.rotation = Quaternion.Euler(0f, 0f, 0f);
        ComponentGetter.HayUI.Now_UI = ComponentGetter.HayUI.Status_Down;
        UI_RefreshAll();
        Is_Done_1 = false;
        Is_Done_2 = false;
        // Layout 0 enters with the status panel from above and the buttons from below.
        UI_Status[0].localPosition = new Vector3(0f, 300f, 0f);
        UI_Button[0].localPosition = new Vector3(0f, -400f, 0f);
        Transform_Force_1 = 60f;
        Transform_Force_2 = 90f;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[0].transform.localPosition.y > 0f)
            {
                UI_Status[0].Translate(new Vector3(0f, -Transform_Force_1, 0f));
                Transform_Force_1 = Transform_Force_1 < 1f ? 1f : Transform_Force_1 * 0.81f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[0].transform.localPosition.y < 0f)
            {
                UI_Button[0].Translate(new Vector3(0f, Transform_Force_2, 0f));
                Transform_Force_2 = Transform_Force_2 < 1f ? 1f : Transform_Force_2 * 0.78f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[0].localPosition = Vector2.zero;
        UI_Button[0].localPosition = Vector2.zero;
        yield return null;
    }



    /// <summary>
    /// Layout 2 leaves, status downward and buttons upward, then layout 1 enters as in
    /// UIRotate_DownToRight, ending at 270 degrees.
    /// </summary>
    IEnumerator UIRotate_UpToRight()
    {
        yield return new WaitForSeconds(3f);
        Transform_Force_1 = 1f;
        Transform_Force_2 = 1f;
        Is_Done_1 = false;
        Is_Done_2 = false;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[2].transform.localPosition.y > -300f)
            {
                UI_Status[2].Translate(new Vector3(0f, -Transform_Force_1, 0f));
                Transform_Force_1 *= 1.14f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[2].transform.localPosition.y < 400f)
            {
                UI_Button[2].Translate(new Vector3(0f, Transform_Force_2, 0f));
                Transform_Force_2 *= 1.14f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[2].localPosition = new Vector3(9999f, 9999f, 0f);
        UI_Button[2].localPosition = new Vector3(9999f, 9999f, 0f);


        yield return new WaitForSeconds(0.1f);
        Patten_Pause.rotation = Quaternion.Euler(0f, 0f, 270f);
        Patten_Score.rotation = Quaternion.Euler(0f, 0f, 270f);
        ComponentGetter.HayUI.Now_UI = ComponentGetter.HayUI.Status_Right;
        UI_RefreshAll();
        Is_Done_1 = false;
        Is_Done_2 = false;
        UI_Status[1].localPosition = new Vector3(300f, 0f, 0f);
        UI_Button[1].localPosition = new Vector3(-400f, 0f, 0f);
        Transform_Force_1 = 60f;
        Transform_Force_2 = 90f;
        while (!Is_Done_1 || !Is_Done_2)
        {
            if (UI_Status[1].transform.localPosition.x > 0f)
            {
                UI_Status[1].Translate(new Vector3(-Transform_Force_1, 0f, 0f));
                Transform_Force_1 = Transform_Force_1 < 1f ? 1f : Transform_Force_1 * 0.81f;
            }
            else
            {
                Is_Done_1 = true;
            }
            if (UI_Button[1].transform.localPosition.x < 0f)
            {
                UI_Button[1].Translate(new Vector3(Transform_Force_2, 0f, 0f));
                Transform_Force_2 = Transform_Force_2 < 1f ? 1f : Transform_Force_2 * 0.78f;
            }
            else
            {
                Is_Done_2 = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        UI_Status[1].localPosition = Vector2.zero;
        UI_Button[1].localPosition = Vector2.zero;
        yield return null;
    }
}
