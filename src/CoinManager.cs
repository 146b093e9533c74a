using UnityEngine;
using System.Collections;

/// <summary>
/// Coins the crowd throws into the ring when punches land. Each one flies, rests on the canvas
/// and is picked up; in the endless challenge a pick-up adds to GameState's score.
/// </summary>
public class CoinManager : MonoBehaviour
{
	public GameState gameState;
	public float flyTime = 0.5f;
	public float restTime = 1.0f;

	private bool endless;

	public void Init(bool endlessMode)
	{
		endless = endlessMode;
		if (gameState == null)
			gameState = (GameState)FindObjectOfType(typeof(GameState));
	}

	/// <summary>
	/// The count is GameState's score; nothing is kept here.
	/// </summary>
	public void SetCurrentCoins(int coins)
	{
	}

	/// <summary>
	/// A coin flies for flyTime, rests for restTime, then is picked up.
	/// </summary>
	public IEnumerator DropCoin(float x)
	{
		yield return new WaitForSeconds(flyTime + restTime);
		if (endless && gameState != null && gameState.gameMode == GameMode.Fight)
		{
			gameState.AddScore(1);
		}
	}
}
