/*
 * Hides its GameObject whenever the full-game flag is set, both on first start and on every later
 * enable.
 */
using UnityEngine;

public class ActiveIfDemo : MonoBehaviour
{
	void Start()
	{
		if(GLO.GAME_FULL)
		{
			NGUITools.SetActive(gameObject,false);
		}
	}
	void OnEnable()
	{
		if(GLO.GAME_FULL)
		{
			NGUITools.SetActive(gameObject,false);
		}
	}
}
