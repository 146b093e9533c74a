/*
 * Drives a slider showing progress toward the "on fire" consecutive-hit threshold. Each frame it
 * eases toward the player's hit count, tints the bar, and switches two tweeners on at the
 * threshold and off below it.
 */
using UnityEngine;
public class OnFireBar : MonoBehaviour
{
	public virtual void Start()
	{
		bar = GetComponent<UISlider>();
		// In training, the bar exists only for the lesson at index 4. Outside training, trainingAI
		// is unset and the bar is kept.
		if( trainingAI && ( trainingAI.currentTrainingIndex != 4 ) )
		{
			Destroy( gameObject );
		}
	}

	public virtual void Update()
	{
		// This eases exponentially toward the hit count. At 60 frames per second with speed 8,
		// each frame closes about 13% of the gap.
		animatedValue = Mathf.Lerp( animatedValue, ( gameState.playerConsecutiveHits * 1.0f ), Time.deltaTime * animationSpeed );
		// With a threshold of 5 and animatedValue 2.5, the slider shows 0.5. The 0.01 floor keeps
		// a sliver visible at zero hits.
		bar.sliderValue = Mathf.Clamp( ( animatedValue / ( gameState.consecutiveHitsForOnFire * 1.0f ) ), 0.01f, 1.0f);
		foregroundBarSprite.color = Color.Lerp( emptyColor, fullColor, bar.sliderValue );
		// colorTweener.enabled serves as the on-fire flag, so tweeners change state only on
		// crossing the threshold, not every frame.
		if( !colorTweener.enabled && ( gameState.playerConsecutiveHits >= gameState.consecutiveHitsForOnFire ) )
		{
			colorTweener.enabled = true;
			sizeTweener.enabled = true;
		}
		else
		{
			if( colorTweener.enabled && ( gameState.playerConsecutiveHits < gameState.consecutiveHitsForOnFire ) )
			{
				colorTweener.enabled = false;
				sizeTweener.enabled = false;
				// This resets the tint the tween left behind when on-fire status is lost.
				colorTweener.GetComponent<UISprite>().color = baseColor;
			}
		}
	}

	public GameState gameState;
	public TrainingAI trainingAI;
	private UISlider bar;
	public UISprite foregroundBarSprite;
	private float animatedValue;
	public float animationSpeed = 8.0f;
	public Color emptyColor = Color.gray;
	public Color fullColor = Color.gray;
	public Color baseColor = Color.gray;
	public UITweener colorTweener;
	public UITweener sizeTweener;
}
