/*
 * Excitement from AddExcitement drains every frame. Reaching wildThreshold empties it and switches
 * every CrowdSprite to its secondary animation for wildTime seconds, and Update adds to
 * timeExcited during that time. Until Start fills sprites, Update, Unpause and SwitchAll do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// The crowd around the ring: drives its CrowdSprites, goes wild when excitement builds or a
/// round ends, and counts the seconds it spent excited.
/// </summary>
public class Crowd : MonoBehaviour
{
	public float wildThreshold = 1f;
	public float wildTime = 3f;
	public float excitementDecay = 0.1f;

	private CrowdSprite[] sprites;
	private float excitement;
	private float wildUntil;
	private float timeExcited;
	private bool wild;

	void Start()
	{
		sprites = GetComponentsInChildren<CrowdSprite>();
		foreach (CrowdSprite sprite in sprites)
			sprite.CreateSprite();
	}

	void Update()
	{
		if (sprites == null)
			return;
		// Excitement never goes below zero: at the default 0.1 per second, 0.5 excitement is gone
		// after 5 seconds.
		excitement = Mathf.Max(0f, excitement - excitementDecay * Time.deltaTime);
		if (wild)
		{
			timeExcited += Time.deltaTime;
			if (Time.time > wildUntil)
				GoNormal();
		}
		foreach (CrowdSprite sprite in sprites)
		{
			if (!sprite.paused)
				sprite.FrameUpdate();
		}
	}

	public void AddExcitement(float amount)
	{
		excitement += amount;
		if (excitement >= wildThreshold)
		{
			// The surplus is dropped: with threshold 1, two adds of 0.6 reach 1.2, the crowd goes
			// wild, and excitement restarts from 0, not 0.2.
			excitement = 0f;
			GoWild();
		}
	}

	public void GoWild()
	{
		wild = true;
		// A call while already wild moves the end back to wildTime from now.
		wildUntil = Time.time + wildTime;
		SwitchAll(CrowdSprite.ANIM_SECONDARY);
	}

	public void GoNormal()
	{
		wild = false;
		SwitchAll(CrowdSprite.ANIM_PRIMARY);
	}

	public void Unpause()
	{
		if (sprites == null)
			return;
		foreach (CrowdSprite sprite in sprites)
			sprite.Unpause();
	}

	public float GetTimeExcited()
	{
		return timeExcited;
	}

	public void ResetTimeExcited()
	{
		timeExcited = 0f;
	}

	private void SwitchAll(int anim)
	{
		if (sprites == null)
			return;
		foreach (CrowdSprite sprite in sprites)
			sprite.SwitchAnim(anim);
	}
}
