using System;
using UnityEngine;

/// <summary>
/// Application specific action. Allows you to quit, open URLs, or reset the player profile.
/// </summary>

[AddComponentMenu("NGUI/Extensions/Application Action")]
public class UIButtonApplicationAction : MonoBehaviour
{
    /// <summary>Type of action that will be performed on click.</summary>

    public Action action;

    /// <summary>Additional parameter used by the specified action.</summary>

    public string parameter;

    /// <summary>Types of supported actions.</summary>

    public enum Action
    {
        Quit,
        OpenURL,
        ResetProfile
    }

    /// <summary>
    /// Perform the requested action on click.
    /// </summary>

    void OnClick()
    {
        switch (action)
        {
            case Action.Quit: Application.Quit(); break;
            // The parameter is passed as given; an empty parameter opens nothing useful.
            case Action.OpenURL: Application.OpenURL(parameter); break;
            case Action.ResetProfile:
                // Wipes the saved profile, achievements, inventory and stats, then reloads the
                // splash level so nothing still loaded in memory keeps the old progress.
                PlayerProfile.DeleteProfile(1);
                FileIO.DeleteFile(FileIO.GetDocumentsPath() + "achievements.ia");
                PlayerInventory.instance.Reset();
                FileIO.DeleteFile(FileIO.GetDocumentsPath() + "playerstats_1.ht");
                Application.LoadLevel(GLO.splashLevel);
                break;
        }
    }
}
