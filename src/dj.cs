/*
 * Plays an intro movie with its audio after a 1.5-second delay. A key press, or the movie ending,
 * then moves on to the main menu if "DidIntro" is saved as "Yes", or to the instructions
 * otherwise.
 */
using UnityEngine;
public class dj : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds( 1.5f );
		movieMaterial.mainTexture = movieTexture;
		movieTexture.Play();
		movieAudio.Play();
		moviePlaying = true;
	}
	public virtual void Update()
	{
		// moviePlaying stops the not-yet-started movie from counting as finished during the first
		// 1.5 seconds. A key press skips at any time.
		if( ( Input.anyKeyDown ) || ( ( moviePlaying ) && !( movieTexture.isPlaying ) ) )
		{
			LoadLevel();
		}
	}
	public virtual void LoadLevel()
	{
		if( PlayerPrefs.GetString( "DidIntro" ) == "Yes" )
			Application.LoadLevel( GLO.mainMenuLevel );
		else
			Application.LoadLevel( GLO.instructionsLevel );
	
	}
	public MovieTexture movieTexture;
	public Material movieMaterial;
	public AudioSource movieAudio;
	public bool moviePlaying;
}
