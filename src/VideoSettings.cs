/*
 * Loads the saved resolution from PlayerPrefs, fills the popup list with every entry of
 * Screen.resolutions, and applies resolution, fullscreen and quality through the ApplySettings
 * coroutine. Resolutions are matched by their width "x" height string, so the stored pref, the
 * popup items and the index lookup all go through ResolutionToString. The static settingsDirty
 * flag is shared by all instances: it starts true and is cleared once settings are applied.
 * OnClick sets it again, saves the chosen resolution and opens the confirm panel with the earlier
 * values.
 */
using UnityEngine;
using System.Collections;

public class VideoSettings : MonoBehaviour {
	public UIPopupList resPopupList;
	private int currentResolutionIndex;
	string selectionString;
	public GameObject confirmPanel;
	private Resolution currentResolution;
	/// <summary>
	/// Static, so once one instance has applied settings, later Awake calls skip the work in
	/// ApplySettings until OnClick marks them dirty again.
	/// </summary>
	private static bool settingsDirty=true;
	
	void Awake() {

		// get the index of the saved resolution in the resolutions array
		string resolutionString = PlayerPrefs.GetString("ResolutionDesc","1280x720");
		currentResolutionIndex = StringToResolutionIndex(resolutionString);
		currentResolution = Screen.resolutions[currentResolutionIndex];
		
		if(resPopupList!=null) {
			resPopupList.items.Clear();
			for(int i = 0;i < Screen.resolutions.Length;i++) {
				resPopupList.items.Add(ResolutionToString(Screen.resolutions[i]));
			}
			resPopupList.selection = ResolutionToString(Screen.resolutions[currentResolutionIndex]);
		}
		
		StartCoroutine(ApplySettings());
	}

	public static string ResolutionToString(Resolution res) {
		return res.width + "x" + res.height;
	}
	
	public static int StringToResolutionIndex(string resString) {
		
		// An empty pref is replaced with the current screen resolution string, and that value is
		// saved back to PlayerPrefs.
		if(resString == string.Empty) {
			// if the pref value is empty, set it to the current resolution
			resString = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
			PlayerPrefs.SetString("ResolutionDesc",resString);
		}
		
		for(int i = 0, m = Screen.resolutions.Length;i < m;i++) {
			if(ResolutionToString(Screen.resolutions[i]) == resString) {
				return i;
			}
		}
		// Any string with no matching entry, such as a saved "1280x720" on a display without that
		// mode, yields index 0, the first entry of Screen.resolutions.
		return 0;
	}

	/// <summary>
	/// Only records the index; nothing is saved or applied until OnClick runs.
	/// </summary>
	void OnSelectionChange(string selectedOption) {
		currentResolutionIndex = StringToResolutionIndex (selectedOption);
	}

	public IEnumerator ApplySettings() {
		
		if(!settingsDirty) { yield break; }
		
		if(Debug.isDebugBuild) {
			Debug.Log("Applying VideoSettings");
		}
		
		Application.targetFrameRate = 60;
	
		Resolution[] resolutions = Screen.resolutions;
		
		string screenRes = PlayerPrefs.GetString("ResolutionDesc","1280x720");
		string fullscreenPref = PlayerPrefs.GetString("Fullscreen","false");
		string aaPref = PlayerPrefs.GetString("AAEnabled","true");
		string vsyncPref = PlayerPrefs.GetString("VsyncEnabled","true");
		
		int screenResolutionIndex = StringToResolutionIndex(screenRes);
		
		// Resolution is set again when the saved entry or fullscreen state differs from the
		// current screen, and always on OSXPlayer.
		if(Application.platform == RuntimePlatform.OSXPlayer || resolutions[screenResolutionIndex].width != Screen.width || resolutions[screenResolutionIndex].height != Screen.height || (fullscreenPref=="true") != Screen.fullScreen) {

			if(Debug.isDebugBuild) {
				Debug.Log("Switching resolution to " + PlayerPrefs.GetString("ResolutionDesc") + " res: " + resolutions[screenResolutionIndex].width + " x " + resolutions[screenResolutionIndex].height + " x " + resolutions[screenResolutionIndex].refreshRate);	
			}

			// do resolution and fullscreen stuff at the same time
			Screen.SetResolution(
				resolutions[screenResolutionIndex].width,
				resolutions[screenResolutionIndex].height,
				fullscreenPref=="true",
				0);

		}
		
		
		// The two flags pick a quality level: both on gives 4, vsync only 3, AA only 2, neither 1;
		// a level already in place is left unchanged.
		bool aaWanted = aaPref=="true";
		bool vsyncWanted = vsyncPref=="true";
		// do the AA and VSYNC check on the next frame
		yield return null;
		
		// set aa and vsync to the prefs
		if(aaWanted && vsyncWanted && QualitySettings.GetQualityLevel() != 4) {
			QualitySettings.SetQualityLevel(4,true);
		} else {
			if(!aaWanted && vsyncWanted && QualitySettings.GetQualityLevel() != 3) {
				QualitySettings.SetQualityLevel(3,true);
			} else {
				if(aaWanted && !vsyncWanted && QualitySettings.GetQualityLevel() != 2) {
					QualitySettings.SetQualityLevel(2,true);
				} else {
					if(!aaWanted && !vsyncWanted && QualitySettings.GetQualityLevel() != 1) {
						QualitySettings.SetQualityLevel(1,true);
					}
				}				
			}
		}
		
		currentResolution = Screen.resolutions[screenResolutionIndex];
		settingsDirty=false;
	}

	void OnClick() {
		settingsDirty=true;
		// Stores the fullscreen state, resolution and quality level in effect before the change on
		// the confirm panel, before the new resolution is saved and applied.
		ConfirmGraphicsSettings confirmSettings = (ConfirmGraphicsSettings)confirmPanel.GetComponent(typeof(ConfirmGraphicsSettings));
		confirmSettings.lastFullscreen = Screen.fullScreen;
		confirmSettings.lastResolution.width = currentResolution.width;
		confirmSettings.lastResolution.height = currentResolution.height;
		confirmSettings.lastQualityLevel = QualitySettings.GetQualityLevel();
		
		PlayerPrefs.SetString("ResolutionDesc",ResolutionToString(Screen.resolutions[currentResolutionIndex]));
		StartCoroutine(ApplySettings());
		NGUITools.SetActive(confirmPanel,true);
	}
}
