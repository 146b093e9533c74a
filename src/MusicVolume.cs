/*
 * Initialises a slider from the saved music volume and forwards slider changes to the Music
 * singleton.
 */
using UnityEngine;
public class MusicVolume : MonoBehaviour
{
	public virtual void Awake()
	{
		// When no value is saved, the slider starts at 0.25.
		GetComponent<UISlider>().sliderValue = PlayerPrefs.GetFloat( "MusicVolume", 0.25f );
	}

	public virtual void OnSliderChange( float newValue )
	{
		Music.instance.UpdateVolume( newValue );
	}

	private Music music;
}
