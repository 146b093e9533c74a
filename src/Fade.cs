/*
 * Covers the screen with a SpriteManager sprite and tweens its alpha in Update. FadeIn goes from
 * opaque to transparent and FadeOut from transparent to opaque. When a fade ends, direction
 * returns to None, so Update stops touching the sprite.
 */
using UnityEngine;

[System.Serializable]
public class Fade : MonoBehaviour {	
	private Color fadeColor;
	private Sprite sprite;
	private float beginFade;
	public Color spriteColor;
	private FadeDirection direction;
	private float duration;
	
	public SpriteManager _sm;
	
	public void Awake(){
	   GameObject spritePrefab = (GameObject)Resources.Load("Prefabs/UI/UIImagePrefab");
	   GameObject spriteObject = (GameObject)Object.Instantiate(spritePrefab, Vector3.zero, Quaternion.identity);
		spriteObject.transform.position = new Vector3(Screen.width/2, Screen.height/2, 0);
	    // The sprite is sized 30 pixels larger than the screen in each dimension.
	    sprite = _sm.AddSprite(spriteObject, Screen.width + 30, Screen.height + 30, 147, 180, 45, 30, true);
		
		sprite.SetDrawLayer(10);
        spriteColor = sprite.color;
        _sm.ShowSprite(sprite);
		
	}
	
	public void FadeIn(float duration){		
		direction = FadeDirection.In;
		beginFade = Time.time;
		this.duration = duration;
	}
	
	public void FadeOut(float duration){
		direction = FadeDirection.Out;
		beginFade = Time.time;
		this.duration = duration;
	}
	
	public void Update(){
		float ratio = 0;
		Color newColor;
		if (direction == FadeDirection.In){
			ratio = (Time.time - beginFade)/duration;
			newColor = spriteColor;
			
			if (ratio < 1){
				// The RGB of spriteColor is kept and only alpha changes. Example: FadeIn(2) after
				// 0.5 seconds gives ratio 0.25 and alpha 0.75.
				newColor.a = Mathf.Lerp(1f, 0, ratio);
			}else{
				newColor.a = 0;
				direction = FadeDirection.None;
			}
			
			sprite.SetColor(newColor);
		}else if (direction == FadeDirection.Out){
			ratio = (Time.time - beginFade)/duration;
			newColor = spriteColor;
			
			if (ratio < 1){
				newColor.a = Mathf.Lerp(0, 1f, ratio);
			}else{
				newColor.a = 1f;
				direction = FadeDirection.None;
			}
			
			sprite.SetColor(newColor);
		}		
	}
}
