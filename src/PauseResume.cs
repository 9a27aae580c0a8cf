/*
 * Hides and restores the in-game HUD when play is paused or resumed, and separately freezes or
 * unfreezes game time. pauseGame deactivates the distance and timer labels and the joystick
 * outright. It fades the buttons to transparent, and in bomb-defuse levels the sniff images too,
 * and makes any Button on them non-interactable. resumeGame reverses each step and clears the
 * shared Variables.isPaused flag that pauseGame sets. Neither changes Time.timeScale, so callers
 * that want the world stopped must also call Freeze, and UnFreeze on resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseResume : MonoBehaviour
{
    //HUD pause/resume elements
    public Button btn_Pause;
    public Button btn_Camera;
    public Button btn_Attack;
    [SerializeField] GameObject img_SniffBG;
    [SerializeField] GameObject img_SniffFill;
    [SerializeField] Button btn_Joystick_Transparent;
    public GameObject lbl_TimerSystem;
    public GameObject lbl_DistanceSystem;
    public EasyMobileJoystick joyStick;
    //HUD pause/resume effects
    public void Freeze()
    {
        // A time scale of 0 halts scaled time such as Time.deltaTime; UnFreeze restores normal
        // speed with 1.
        Time.timeScale = 0;
    }

    public void UnFreeze()
    {
        Time.timeScale = 1;
    }

    //HudButton defining
    public void pauseGame(float time)
    {
        //hide different HudButtons
        if (lbl_DistanceSystem)
            HideGameObject(lbl_DistanceSystem);
        if (lbl_TimerSystem)
            HideGameObject(lbl_TimerSystem);
        // Faded elements stay active and keep their place in the layout, so their Button is
        // disabled to stop them from being used while hidden.
        if (btn_Joystick_Transparent)
            HideHudOnPause(btn_Joystick_Transparent.gameObject, time);
        if (btn_Pause)
            HideHudOnPause(btn_Pause.gameObject, time);
        if (btn_Camera)
            HideHudOnPause(btn_Camera.gameObject, time);
        if (btn_Attack)
            HideHudOnPause(btn_Attack.gameObject, time);
        //check if player is in diffuse bomb level
        if (img_SniffBG && Variables.currentLevelType.Equals(Variables.LevelType.BombDiffuse))
            HideHudOnPause(img_SniffBG, time);
        // The sniff images are only faded in bomb-defuse levels; in other levels they are left as
        // they are.
        if (img_SniffFill && Variables.currentLevelType.Equals(Variables.LevelType.BombDiffuse))
            HideHudOnPause(img_SniffFill, time);
        if (joyStick)
            HideGameObject(joyStick.gameObject);
        Variables.isPaused = true;
    }

    public void resumeGame()
    {
        //show of different HudButtons
        if (lbl_DistanceSystem)
            ShowGameObject(lbl_DistanceSystem);
        if (lbl_TimerSystem)
            ShowGameObject(lbl_TimerSystem);
        // The fade back in always takes 0.5 seconds, whatever duration was passed to pauseGame.
        if (btn_Joystick_Transparent)
            ShowHudOnResume(btn_Joystick_Transparent.gameObject, 0.5f);
        if (btn_Pause)
            ShowHudOnResume(btn_Pause.gameObject, 0.5f);
        if (btn_Camera)
            ShowHudOnResume(btn_Camera.gameObject, 0.5f);
        if (btn_Attack)
            ShowHudOnResume(btn_Attack.gameObject, 0.5f);
        //check if player is in diffuse bomb level
        if (img_SniffBG && Variables.currentLevelType.Equals(Variables.LevelType.BombDiffuse))
            ShowHudOnResume(img_SniffBG, 0.5f);
        if (img_SniffFill && Variables.currentLevelType.Equals(Variables.LevelType.BombDiffuse))
            ShowHudOnResume(img_SniffFill, 0.5f);
        if (joyStick)
            ShowGameObject(joyStick.gameObject);
        Variables.isPaused = false;
    }


    //HudButton visibility methodes
    public void ShowGameObject(GameObject go)
    {
        go.SetActive(true);
    }

    public void HideGameObject(GameObject go)
    {
        go.SetActive(false);
    }

    void HideHudOnPause(GameObject hudButton, float time)
    {
        // Passing true to ignore the time scale lets the fade finish even after Freeze has set the
        // time scale to 0. The object must carry an Image, or this line throws.
        hudButton.GetComponent<Image>().CrossFadeAlpha(0, time, true);
        if (hudButton.GetComponent<Button>())
            hudButton.GetComponent<Button>().interactable = false;
    }

    void ShowHudOnResume(GameObject hudButton, float time)
    {
        hudButton.GetComponent<Image>().CrossFadeAlpha(1, time, true);
        if (hudButton.GetComponent<Button>())
            hudButton.GetComponent<Button>().interactable = true;
    }
}
