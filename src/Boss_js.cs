/*
 * Moves the object along its own forward axis at 5 units per second. While the object is on screen
 * and a player is set, it fires a volley of three bullets every 1.5 seconds: one aimed at the
 * player and two aimed 10 units to either side of the player in x.
 */
using UnityEngine;

public class Boss_js : MonoBehaviour {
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
				GameObject aimedBullet = Instantiate (Bullet, transform.position, Quaternion.identity) as GameObject;
				aimedBullet.transform.LookAt (Player.transform);
				aimedBullet.tag = "Enemy";
			
				GameObject leftBullet = Instantiate (Bullet, transform.position, Quaternion.identity) as GameObject;
	 			leftBullet.transform.LookAt (new Vector3(Player.transform.position.x - 10, Player.transform.position.y,Player.transform.position.z));
				leftBullet.tag = "Enemy";
				
				GameObject rightBullet = Instantiate (Bullet, transform.position, Quaternion.identity) as GameObject;
				rightBullet.transform.LookAt (new Vector3(Player.transform.position.x + 10, Player.transform.position.y,Player.transform.position.z));
				rightBullet.tag = "Enemy";
				
				// Restarts the 1.5 s wait; bulletTimer starts at 0, so the first volley comes once
				// Time.time passes 1.5.
				bulletTimer = Time.time;
			}
		}
	}
}
