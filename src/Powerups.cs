/*
 * Component whose per-frame Update runs every frame and does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Powerups : MonoBehaviour{
	
	public virtual void  Update (){
	}
}
