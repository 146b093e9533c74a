/*
 * A ScriptableObject asset that holds one binding string for each game action; the field defaults
 * are joystick 1 buttons and axes. SetDefaults and ChangeKeys both load two of these assets by
 * name from Resources/ControlSetups and pass each action's primary and secondary binding to
 * cInput. The action names they register must match the names other code asks cInput for, such as
 * "Menu OK" and "Menu BACK", which CInputNGUIController uses as its default submit and cancel
 * names.
 */
using UnityEngine;

/// <summary>
/// Save a ScriptableObject to hold input sets
/// </summary>

public class InputSet : ScriptableObject {
    
    /// <summary>
    /// These initialisers apply only to newly created assets; values saved in an asset override
    /// them.
    /// </summary>
    public string leftPunch = Keys.Joystick1Button4;
    public string rightPunch = Keys.Joystick1Button5;
    public string special = Keys.Joystick1Button2;

    public string up = Keys.Joy1Axis2Negative;
    public string down = Keys.Joy1Axis2Positive;
    public string left = Keys.Joy1Axis1Negative;
    public string right = Keys.Joy1Axis1Positive;

    public string ok = Keys.Joystick1Button0;
    public string cancel = Keys.Joystick1Button1;


    public enum defaultTypes
    {
        KeyboardOnly,
        KeyboardMouse,
        Joystick,
        XBOX360Mac,
        XBOX360Win,
        Custom
    }

    /// <summary>
    /// Both assets must exist at Resources/ControlSetups/&lt;name&gt;. Resources.Load returns null
    /// for a missing asset, and the first field access then throws. Example:
    /// SetDefaults("Default-KeyboardOnly", "Default-Joystick") takes each action's first binding
    /// from the keyboard asset and its second from the joystick asset.
    /// </summary>
    public static void SetDefaults(string primaryName, string secondaryName)
    {
        Debug.Log("Applying input presets to defaults: " + primaryName + ", " + secondaryName);
        InputSet primarySet = (InputSet)Resources.Load("ControlSetups/" + primaryName, typeof(InputSet));
        InputSet secondarySet = (InputSet)Resources.Load("ControlSetups/" + secondaryName, typeof(InputSet));
        cInput.SetKey("Left Punch", primarySet.leftPunch, secondarySet.leftPunch);
        cInput.SetKey("Right Punch", primarySet.rightPunch, secondarySet.rightPunch);
        cInput.SetKey("Use Special", primarySet.special, secondarySet.special);
        cInput.SetKey("Up", primarySet.up, secondarySet.up);
        cInput.SetKey("Down", primarySet.down, secondarySet.down);
        cInput.SetKey("Left", primarySet.left, secondarySet.left);
        cInput.SetKey("Right", primarySet.right, secondarySet.right);
        // "Menu OK" and "Menu BACK" are the names CInputNGUIController reads for NGUI submit and
        // cancel; renaming them here means its public name fields must change too.
        cInput.SetKey("Menu OK", primarySet.ok, secondarySet.ok);
        cInput.SetKey("Menu BACK", primarySet.cancel, secondarySet.cancel);
    }

    /// <summary>
    /// Loads the assets the same way as SetDefaults, but calls cInput.ChangeKey. The nine actions
    /// and their names must stay in step with SetDefaults.
    /// </summary>
    public static void ChangeKeys(string primaryName, string secondaryName)
    {
        Debug.Log("Applying input presets to defaults: " + primaryName + ", " + secondaryName);
        InputSet primarySet = (InputSet)Resources.Load("ControlSetups/" + primaryName, typeof(InputSet));
        InputSet secondarySet = (InputSet)Resources.Load("ControlSetups/" + secondaryName, typeof(InputSet));
        cInput.ChangeKey("Left Punch", primarySet.leftPunch, secondarySet.leftPunch);
        cInput.ChangeKey("Right Punch", primarySet.rightPunch, secondarySet.rightPunch);
        cInput.ChangeKey("Use Special", primarySet.special, secondarySet.special);
        cInput.ChangeKey("Up", primarySet.up, secondarySet.up);
        cInput.ChangeKey("Down", primarySet.down, secondarySet.down);
        cInput.ChangeKey("Left", primarySet.left, secondarySet.left);
        cInput.ChangeKey("Right", primarySet.right, secondarySet.right);
        cInput.ChangeKey("Menu OK", primarySet.ok, secondarySet.ok);
        cInput.ChangeKey("Menu BACK", primarySet.cancel, secondarySet.cancel);
    }
}
