/*
 * Downloads a news text on start and shows it if the response is usable; otherwise it hides the
 * news animation object. The first held key while news is present plays the open animation once,
 * then adds a collider to the label and resets the panel.
 */
using UnityEngine;
using System.Collections;

public class NewsChecker : MonoBehaviour
{
	public string newsURL = "http://www.studio.example/beastboxing-news-latest.txt";
	public UILabel newsLabel;
	public UIDraggablePanel newsPanel;
	public GameObject refreshActivityIcon;
	public Animation newsAnim;
	
	private bool open = false;
	// Use this for initialization
	
	IEnumerator Start () 
	{
		newsLabel.text = string.Empty;
		WWW www = new WWW(newsURL);
		yield return www;
		// check for errors
		if(www.isDone && www.error==null && www.text.Length>0 && www.text.Substring(0,1)!="<")
		{
			newsLabel.text = www.text;
		}
		else
		{
			NGUITools.SetActive(newsAnim.gameObject,false);
		}
	}
	
	void Update () 
	{
		// The open flag limits this to a single run, and empty text after a failed download never
		// opens the panel.
		if(!open && Input.anyKey && newsLabel.text!=string.Empty)
		{
			open = true;
			StartCoroutine("Open");
		}
	}
	
	IEnumerator Open()
	{
		ActiveAnimation.Play(newsAnim,"NewsOpen",AnimationOrTween.Direction.Forward,
			AnimationOrTween.EnableCondition.EnableThenPlay,
			AnimationOrTween.DisableCondition.DoNotDisable);

		// Waits one frame after starting the animation before adding the collider and resetting
		// the panel.
		yield return null;
		
		// clicks need to be re-added
		NGUITools.AddWidgetCollider(newsLabel.gameObject);
		
		newsPanel.ResetPosition();
		refreshActivityIcon.active = false;
	}
}
