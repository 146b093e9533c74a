/*
 * Serializable summary of one profile; available defaults to true.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ProfileInfo 
{
	public string name;
	public int currentMatch;
	public int gameWon;
	public Difficulty difficulty;
	public bool available = true;
}
