/*
 * Runs a timed confirmation after a graphics change. Enabling the object starts Countdown, which
 * shows the seconds left each frame and, once timeout has passed, sends OnClick to revertButton.
 * RevertSettings puts back the resolution, fullscreen mode and quality level held in the last*
 * fields, writes matching PlayerPrefs entries, updates the resolution popup, and hides the dialog.
 * ConfirmSettings stops the countdown and hides the dialog. If the application quits while the
 * countdown is still running, the revert is started. The last* fields therefore need to hold the
 * previous settings before the object is enabled.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Makes sure that even if something untoward happens with graphics, it gets set back. e.g. This helps us avoid the mac resolution problem
/// </summary>
public class ConfirmGraphicsSettings  : MonoBehaviour {

    public VideoSettings videoSettings;
    public bool lastFullscreen;
    public Resolution lastResolution;
    public int lastQualityLevel;
    /// <summary>
    /// Seconds, measured with Time.realtimeSinceStartup, so a changed Time.timeScale does not
    /// stretch or pause the countdown.
    /// </summary>
    public float timeout = 15f;

    public GameObject revertButton; //a button we send a message to in case of emergency

    public UILabel timeLeftLabel;

    /// <summary>
    /// True only while the Countdown loop is running; OnApplicationQuit checks it to decide whether
    /// to revert.
    /// </summary>
    bool countingDown = false;

    void OnEnable()
    {
        StartCoroutine("Countdown");
    }

	public IEnumerator RevertSettings()
    {
        Debug.Log("Reverting settings");
        Screen.SetResolution(lastResolution.width, lastResolution.height, lastFullscreen);
        string lastResolutionDesc = lastResolution.width + "x" + lastResolution.height;
        PlayerPrefs.SetString("ResolutionDesc", lastResolutionDesc);
        PlayerPrefs.SetString("Fullscreen", lastFullscreen ? "true" : "false");

        string lastAA = "false";
        string lastVS = "false";
        // Maps the saved quality level onto the stored AA and VSync flags: level 2 turns on AA
        // only, 3 VSync only, 4 both, and any other level leaves both "false". For example, level
        // 3 stores AA "false" and VS "true".
        switch (lastQualityLevel)
        {
            case 2:
                lastAA = "true"; break;
            case 3:
                lastVS = "true"; break;
            case 4:
                lastAA = "true";
                lastVS = "true"; break;
        }
        PlayerPrefs.SetString("AAEnabled", lastAA);
        PlayerPrefs.SetString("VsyncEnabled", lastVS);
        Debug.Log("Reverting preferences and UI to " + lastResolutionDesc + " FS:" + lastFullscreen + " AA:" + lastAA + " VS:" + lastVS + " QL:" + lastQualityLevel);
        // The popup selection uses the same "WxH" text as the stored preference, e.g. "1280x720".
        videoSettings.resPopupList.selection = lastResolutionDesc;

        // Waits one frame after SetResolution before the quality level is applied and the dialog
        // is hidden.
        yield return null;
        QualitySettings.SetQualityLevel(lastQualityLevel);
        Debug.Log("Reverted quality level");
        NGUITools.SetActive(gameObject, false);
    }

    void OnApplicationQuit()
    {
        if (countingDown)
        {
            StartCoroutine("RevertSettings");
            Debug.LogWarning("Had to revert graphics settings during countdown!");
        }
    }

	private void ConfirmSettings()
    {
        // Stopping by name only works because OnEnable started the coroutine with the same string.
        StopCoroutine("Countdown");
        countingDown = false;

        NGUITools.SetActive(gameObject, false);
    }

    IEnumerator Countdown ()
    {
        countingDown = true;

        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < timeout)
        {
            // Example: with timeout 15 and 4.4 seconds elapsed, RoundToInt(10.6) gives "Reverting
            // changes in 11 seconds".
            timeLeftLabel.text = "Reverting changes in " + Mathf.RoundToInt(timeout - (Time.realtimeSinceStartup - startTime)) + " seconds";
            yield return null;
        }

        // Cleared before the revert message, so a quit after the timeout does not start a second
        // revert from OnApplicationQuit.
        countingDown = false;

        //time is up, revert to prev settings
        revertButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
