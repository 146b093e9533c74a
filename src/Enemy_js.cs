/*
 * Moves forward at 5 units per second. While visible with a player set, it fires one bullet aimed
 * at the player, tagged Enemy, every 1.5 seconds.
 */
using UnityEngine;

public class Enemy_js : MonoBehaviour {
	public GameObject Bullet;
	public GameObject Player;
	private float bulletTimer;
	
	public virtual void Update ()
	{
		transform.Translate (Vector3.forward * 5.0f * Time.deltaTime);
		if (Player && GetComponent<Renderer>().isVisible)
		{
			if(Time.time > bulletTimer + 1.5f)
			{
				GameObject bullet = Instantiate (Bullet, transform.position, Quaternion.identity) as GameObject;
				bullet.transform.LookAt (Player.transform);
				bullet.tag = "Enemy";
				bulletTimer = Time.time;
			}
		}
	}
}
