/*
 * Holds scene references to the round sequence, round banners, win-marker animations, knockout
 * object and final win and lose animations, with no behaviour of its own.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	
	public GameObject roundSequenceGO;
	
	public GameObject round1;
	public GameObject round2;
	public GameObject round3;
	
	public Animation playerWin1Anim;
	public Animation playerWin2Anim;
	
	public Animation enemyWin1Anim;
	public Animation enemyWin2Anim;
	
	public GameObject knockoutGO;
	
	public Animation youLoseAnim;
	public Animation youWinAnim;
	
}
