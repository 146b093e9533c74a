using UnityEngine;
using System.Collections;

public class VersionChecker : MonoBehaviour {
	public GameObject versionPopup;
	public UILabel yourVersion;
	public UILabel versionAvailable;
	public UILabel versionChangelog;
	public UIButtonApplicationAction applicationAction;
	private int newVersionAvailable;
	/// <summary>
	/// Static, so the check runs at most once per session across scene loads; it is set even after
	/// an error, so a failed check is not retried.
	/// </summary>
	static bool _checked = false;
	
	void Start() {
		if(!_checked && PlayerPrefs.GetString("CheckForNewVersion","true") == "true") {
			// ask the server whether a newer version is available
			StartCoroutine(CheckVersion());
		}
	}
	
	/// <summary>
	/// Only versions with a higher version_int than the stored one pop up again; before any popup
	/// has been shown this stores 0.
	/// </summary>
	void SkipVersion() {
		PlayerPrefs.SetInt("lastVersionChecked",newVersionAvailable);
	}

	IEnumerator CheckVersion() {
	
		WWW www = new WWW(GLO.apiEndpoint + "?type=versioncheck&curversion=" + WWW.EscapeURL( GLO.VERSION ) + "&channel=" + WWW.EscapeURL( GLO.DISTRIBUTION_CHANNEL ));
		yield return www;
	
		if(www.isDone && www.error == null && www.text.Length > 0) {
			
			Hashtable ht = (Hashtable)MiniJSON.jsonDecode(www.text);
			
			if(ht.ContainsKey("status") && (string)ht["status"]=="uptodate") {
				// Cool! we're happy!
				if(Debug.isDebugBuild) { Debug.Log("Version check - up to date!"); }
				
			} else {
				if(ht.ContainsKey("status") && (string)ht["status"]=="outofdate") {
				
					Hashtable newVersion = (Hashtable)ht["info"];
					
					int lastVersionChecked = PlayerPrefs.GetInt("lastVersionChecked",0);
					
					// version_int arrives as a string; non-numeric text throws here, which ends
					// the coroutine before _checked is set.
					if(int.Parse((string)newVersion["version_int"]) > lastVersionChecked) {
						// It's time to show a popup! things are out of date!
						
						NGUITools.SetActive(versionPopup,true);
						
						versionAvailable.text = (string)newVersion["version"];
						versionChangelog.text = (string)newVersion["changelog"];
						// this adds the collider to the label...so we can drag the text area of the panel
						NGUITools.AddWidgetCollider(versionChangelog.gameObject);
						
						yourVersion.text = GLO.VERSION;
						
						// force the changelog to return to the top of the display area
						NGUITools.FindInParents<UIDraggablePanel>(versionChangelog.gameObject).ResetPosition();
						
						applicationAction.parameter = (string)newVersion["url"];
						
						newVersionAvailable = int.Parse((string)newVersion["version_int"]);
						
					}
				}
			}
			
		} else {
			Debug.LogWarning("Version check error!");
		}
		
		_checked = true;
		
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
