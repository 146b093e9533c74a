/*
 * Builds a key-rebinding screen with NGUI. For each cInput input it adds a row to the grid: a name
 * label and two buttons, one for each binding slot. Pressing a button turns off NGUI input, shows
 * a prompt and asks cInput to scan for a new key. PollForScanComplete then waits for the scan to
 * end, restores focus and input, and refreshes the labels. Preset choices from the popup list swap
 * whole binding sets through InputSet.ChangeKeys. SetupWidgets must run before RefreshWidgets,
 * because it fills the label arrays that RefreshWidgets reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cInputNGUIConfig : MonoBehaviour
{
	public GameObject buttonPrefab;
	public GameObject labelPrefab;
	public UIButtonKeys configButton;
	public Transform grid;
	public UIPopupList presetList;
	/// <summary>
	/// Parallel to secondOptions and indexed by cInput input index, these hold the button labels
	/// for binding slots 1 and 2. They stay null until SetupWidgets runs.
	/// </summary>
	private UILabel[] firstOptions;
	private UILabel[] secondOptions;

	public UIPanelSpecificButtonKeys controlPanelSpecificButtonKeys;

	public UILabel promptLabel;
	public UISprite promptOverlay;
	public CInputNGUIController nguiController;

	/// <summary>
	/// Holds the widget that had focus when a rebind began, so PollForScanComplete can give focus
	/// back to it.
	/// </summary>
	private GameObject storedFocus;

	public float delay = 0.4f;

	// Use this for initialization
	IEnumerator Start()
	{
        Debug.Log("Startup - " + cInput.length);
		// The popup starts on the saved preset, or on "Keyboard Only" when none is saved. The
		// widgets are built one frame later.
		presetList.selection = PlayerPrefs.GetString("CurrentControlPreset", "Keyboard Only");
		yield return null;
		SetupWidgets();

		// If no controller is found this stays null, which is why RefreshWidgets checks it before
		// notifying it.
		nguiController = (CInputNGUIController)FindObjectOfType(typeof(CInputNGUIController));
	}

	void OnEnable()
	{
		SetPromptEnabled(false);
	}

	private void SetPromptEnabled(bool to)
	{
		promptLabel.enabled = to;
		promptOverlay.enabled = to;
	}

	IEnumerator PollForScanComplete()
	{
		// Spins once per frame while cInput is still waiting for the key started by ChangeKey.
		while (cInput.scanning)
		{
			yield return null;
		}

		// Wait two frames for the pressed key to "clear" and the widget click to release
		yield return null;
		yield return null;

		SetPromptEnabled(false);
		UICamera.selectedObject = storedFocus;

		// Wait half a second for the widget lose and gain focus animations to play
		float startTime = Time.realtimeSinceStartup;
		// Uses real time, so the half-second wait is not affected by Time.timeScale.
		while (Time.realtimeSinceStartup - startTime < 0.5f)
		{
			yield return null;
		}

		// Allow the UICamera to use events
		UICamera.eventHandler.useKeyboard = true;
		UICamera.eventHandler.useMouse = true;
		UICamera.eventHandler.useTouch = true;
		UICamera.eventHandler.useController = true;

		if (UICamera.selectedObject != null)
		{
			// Let the widget that has focus know it's been selected
			UICamera.selectedObject.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
		}

		// Replaces the "..." placeholder with the binding that was just captured.
		RefreshWidgets();
	}

	private void BackPressed()
	{
        Debug.Log("Pressed Back");
	}

	private void CalibratePressed()
	{
        Debug.Log("Pressed Calibrate");
		cInput.Calibrate();
	}

	private void ResetPressed()
	{
		presetList.selection = "Keyboard Only";
		ApplyPreset();
		// ResetInputs runs after the preset is applied, so the refresh inside ApplyPreset shows
		// stale text. This second refresh shows the bindings after the reset.
		cInput.ResetInputs();
		RefreshWidgets();
	}

	private void RefreshWidgets()
	{
        Debug.Log("Refreshing widgets");
		for (int i = 0; i < firstOptions.Length; i++)
		{
			// Slot 1 and slot 2 of input i map to the first and second button columns. Slot 0 is
			// the row's name label.
			firstOptions[i].text = cInput.GetText(i, 1);
			secondOptions[i].text = cInput.GetText(i, 2);
		}

		if (nguiController != null)
		{
			nguiController.OnConfigurationChanged();
		}
	}

    private void ApplyPreset()
    {
        // Figure out new preset names
        string targetSetPrefix = "Default-";
        string baseSetPrefix = "Default-KeyboardOnly";

        // Save preference to PlayerPrefs
        PlayerPrefs.SetString("CurrentControlPreset", presetList.selection);

        // Example: "Keyboard Only" gives target "Default-KeyboardOnly" with base
        // "Default-Joystick". "Keyboard & Mouse" gives target "Default-KeyboardMouse" and leaves
        // the base at "Default-KeyboardOnly". "360 Controller" on a platform other than Windows or
        // OSX, or an unknown selection, leaves the target as "Default-", so the method returns
        // before changing keys.
        switch (presetList.selection)
        {
            case "Keyboard Only":
                targetSetPrefix += "KeyboardOnly";
                baseSetPrefix = "Default-Joystick";
                break;
            case "Keyboard & Mouse (WASD)":
                targetSetPrefix += "KeyboardMouse";
                baseSetPrefix = "Default-Joystick";
                break;
            case "Keyboard & Mouse":
                targetSetPrefix += "KeyboardMouse";
                break;
            case "360 Controller":
                if (Application.platform == RuntimePlatform.WindowsEditor
                    || Application.platform == RuntimePlatform.WindowsPlayer
                    || Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    targetSetPrefix += "XBOX360Win";
                }
                else if (Application.platform == RuntimePlatform.OSXEditor
                    || Application.platform == RuntimePlatform.OSXPlayer
                    || Application.platform == RuntimePlatform.OSXWebPlayer)
                {
                    targetSetPrefix += "XBOX360Mac";
                }
                break;
            case "Generic Joystick":
                targetSetPrefix += "Joystick";
                break;
            // The "Custom" choice has already been saved to PlayerPrefs, and returning here leaves
            // the current bindings untouched.
            case "Custom":
                return;
            default:
                Debug.LogError("Preset not found for selection in popup list!");
                break;
        }

        // No set was found for the selection, so the bindings stay as they are.
        if (targetSetPrefix == "Default-")
            return;
        InputSet.ChangeKeys(targetSetPrefix, baseSetPrefix);
        RefreshWidgets();
    }

	private void SetupWidgets()
	{
        Debug.Log("Setting up " + cInput.length + " inputs");
		firstOptions = new UILabel[cInput.length];
		secondOptions = new UILabel[cInput.length];

		for (int i = 0; i < cInput.length; i++)
		{
			GameObject newLabelWidget = NGUITools.AddChild(grid.gameObject, labelPrefab);
			GameObject newButtonWidget1 = NGUITools.AddChild(grid.gameObject, buttonPrefab);
			GameObject newButtonWidget2 = NGUITools.AddChild(grid.gameObject, buttonPrefab);

			// A zero-padded index is added to each name, so name order follows input order. For
			// example, i = 7 gives "007A-Label", "007B-Option 0" and "007C-Option 1".
			newLabelWidget.name = i.ToString("D3") + "A-Label";
			newButtonWidget1.name = i.ToString("D3") + "B-Option 0";
			newButtonWidget2.name = i.ToString("D3") + "C-Option 1";

			UILabel label = newLabelWidget.GetComponentInChildren<UILabel>();
			label.text = cInput.GetText(i, 0);

			UILabel option1 = newButtonWidget1.GetComponentInChildren<UILabel>();
			option1.text = cInput.GetText(i, 1);
			UILabel option2 = newButtonWidget2.GetComponentInChildren<UILabel>();
			option2.text = cInput.GetText(i, 2);

			newButtonWidget1.GetComponent<UIButtonMessage>().target = gameObject;
			newButtonWidget2.GetComponent<UIButtonMessage>().target = gameObject;

			newButtonWidget1.GetComponent<cInputConfigButtonInfo>().buttonIndex = i;
			newButtonWidget1.GetComponent<cInputConfigButtonInfo>().optionIndex = 1;

			newButtonWidget2.GetComponent<cInputConfigButtonInfo>().buttonIndex = i;
			newButtonWidget2.GetComponent<cInputConfigButtonInfo>().optionIndex = 2;

			firstOptions[i] = newButtonWidget1.GetComponentInChildren<UILabel>();
			secondOptions[i] = newButtonWidget2.GetComponentInChildren<UILabel>();
		}

		// Reads firstOptions[0], so at least one input must exist. This links keyboard navigation
		// from the preset list down to the grid's first button.
		presetList.gameObject.GetComponent<UIButtonKeys>().selectOnDown = firstOptions[0].transform.parent.GetComponent<UIButtonKeys>();
		controlPanelSpecificButtonKeys.target = presetList.gameObject.GetComponent<UIButtonKeys>();
		controlPanelSpecificButtonKeys.AssignKeys();
		configButton.selectOnDown = controlPanelSpecificButtonKeys.target;

		grid.GetComponent<UIGrid>().Reposition();

		grid.GetComponent<UIGridElementKeySetter>().selectOnUpFromTop = presetList.gameObject.GetComponent<UIButtonKeys>();
		grid.GetComponent<UIGridElementKeySetter>().ReassignUIButtonKeysWithinGrid();

		SetPromptEnabled(false);
	}

	IEnumerator ConfigButtonPressed(GameObject buttonGO)
	{
		cInputConfigButtonInfo buttonInfo = buttonGO.GetComponent<cInputConfigButtonInfo>();
		
		// Stop received UI Events
		UICamera.eventHandler.useKeyboard = false;
		UICamera.eventHandler.useMouse = false;
		UICamera.eventHandler.useTouch = false;
		UICamera.eventHandler.useController = false;

		// Mark the widget that we're scanning
		buttonGO.GetComponentInChildren<UILabel>().text = "...";

		// Show the overlay
		SetPromptEnabled(true);

		// Store selected widget so we can restore focus
		storedFocus = UICamera.selectedObject;

		// Clear focus on the selected widget
		UICamera.selectedObject = null;

		// Wait a frame for the overlay to appear
		yield return null;

		// Tell cInput which key to scan for
		cInput.ChangeKey(buttonInfo.buttonIndex, buttonInfo.optionIndex);
		// Marking the preset as "Custom" makes ApplyPreset save that choice and return early, so
		// the key being scanned is not overwritten by a preset.
		presetList.selection = "Custom";
		ApplyPreset();

		// Start polling for scan complete
		StartCoroutine(PollForScanComplete());
	}
}
