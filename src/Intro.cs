/*
 * Steps through intro pages on key presses. Each press tweens the current page out, hides it a
 * second later, then activates and tweens in the next page. After the last page it loads the
 * tutorial level, and the changing flag ignores presses until a transition finishes.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	public GameObject[] introPages;
	
	private int curIndex = 0;
	private bool changing;
	void Update () 
	{
		if(Input.anyKeyDown && !changing)
		{
			StartCoroutine(ChangePage());
		}
	}
	
	private IEnumerator ChangePage()
	{
		changing = true;
		introPages[curIndex].GetComponent<UITweener>().Play(false);
		yield return new WaitForSeconds(1.0f);
		NGUITools.SetActive(introPages[curIndex],false);
		
		// After the last page, changing stays true, so no later press starts another change while
		// the level loads.
		if(++curIndex<introPages.Length)
		{
			NGUITools.SetActive(introPages[curIndex],true);
			introPages[curIndex].GetComponent<UITweener>().Play(true);
			yield return new WaitForSeconds(1.0f);
			changing = false;
		}
		else
		{
			IntroDone();
		}
	}
	
	private void IntroDone()
	{
		Application.LoadLevel(GLO.tutorialLevel);
	}
}
