/*
 * Sets a checkbox's initial state from the stored music preference and sends its events to the
 * scene's Music object.
 */
using UnityEngine;
public class MusicCheckbox : MonoBehaviour
{
	public virtual void Awake()
	{
		// The default is 1, so music counts as enabled until a preference is saved.
		if( PlayerPrefs.GetInt( "MusicEnabled", 1 ) == 1 )
		{
			GetComponent<UICheckbox>().startsChecked = true;
		}
		else
		{
			GetComponent<UICheckbox>().startsChecked = false;
		}
	}

	public virtual void OnEnable()
	{
		// This runs on every enable, so the receiver is looked up again each time.
		GetComponent<UICheckbox>().eventReceiver = ( FindObjectOfType(typeof(Music)) as Music ).gameObject;
	}
}
