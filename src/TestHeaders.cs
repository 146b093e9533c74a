/*
 * Requests one URL with WWW and logs the body. It then requests the URL again through HTTP.Request
 * with a custom User-Agent header and logs that response.
 */
using UnityEngine;
using System.Collections;

public class TestHeaders : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () 
	{
		WWW testWWW = new WWW("https://api.studio.example/gethdr.php");
		yield return testWWW;
		Debug.Log(testWWW.text);
		
		HTTP.Request r = new HTTP.Request("get","http://api.studio.example/gethdr.php");
		string fullOS = SystemInfo.operatingSystem;
		string[] osParts = fullOS.Split(new char[]{' '});
		// The first space-separated word of the OS string comes first, e.g. Windows 7 gives
		// Unity-Windows/Windows 7.
		r.AddHeader("User-Agent","Unity-"+osParts[0]+"/"+fullOS);
		r.Send();
		while(!r.isDone)
		{
			// blocking wait
 			System.Threading.Thread.Sleep(100);
		}
		if(r.response!=null)
		{
			Debug.Log(r.response.Text);
		}
	}
	
	void Update () {
	
	}
}
