/*
 * Drives an enemy's per-frame motion in LateUpdate, but only after Init has recorded its starting
 * pose. Each frame it can sway the X and Z rotations on cosine waves, move along X according to
 * movementMode, and bob Y around the recorded starting height. BackOff and ReturnToBaseline start
 * a timed slide along Z, which LateUpdate advances by elapsed time; when a return finishes, the
 * enemy goes back to TowardsPlayer. Enable and Disable gate the sway, the X movement and the bob,
 * but not the Z slide. Start must find a PlayerController, because the X movement modes read its
 * position every frame.
 */
using UnityEngine;

[System.Serializable]
public class EnemyMovement : MonoBehaviour {
	
	public Transform lookAt;
	public Transform head;
	
	/// <summary>
	/// Half-width of the X band that Defense mode clamps to; with 2, X stays within -2 to 2.
	/// </summary>
	public float movementRange = 2;
	
	/// <summary>
	/// Captured by Init; only its Y is read later, as the centre of the vertical bob.
	/// </summary>
	public Vector3 originalPos;
	public float originalRotationZ;
	
	
	/// <summary>
	/// Stays false until Init runs, and LateUpdate does nothing before then.
	/// </summary>
	bool inited = false;
	
	public float bobSpeed = 6;

	float rotationPosition;
	public float zRotationSpeed = 7;
	public float zRotationBob = 10;
	public float xRotationSpeed = 10;
	public float xRotationBob = 8;
	
	public GameState gameState;
	
	public MoveMode movementMode = MoveMode.TowardsPlayer;
	public float maxMoveSpeed = 1.0f;
	public float maxCloseMoveSpeed = 1.0f;
	
	public float moveStepCycle = 1;
	public float moveStepProgress = 90;
	
	float movementPosition;	
	
	float idleSpeed = 0.3f;
	
	Transform myTransform;
	
	public float bobAmount = 0.05f;
	
	public bool movementEnabled = true;
	public bool bobEnabled = true;
		
	/// <summary>
	/// X is the baseline Z that ReturnToBaseline slides to; Y is the backed-off Z that BackOff
	/// slides to.
	/// </summary>
	public Vector2 backMoveRange = new Vector2(0, -3);
	float currentBackMove;
	
	/// <summary>
	/// Time.time when the current slide began; together with backMoveDuration it gives the slide's
	/// progress fraction.
	/// </summary>
	float backMoveStart;
	float backMoveFrom;
	float backMoveTarget;
	
	float backMoveDuration = 1.0f;
	
	EnemyController enemyController;
	PlayerController playerController;
	
	public float dashDistance = 1.0f;
	public float dashSpeed = 2.0f;
	
	bool dashing;
	
	public virtual void Enable () {
		movementEnabled = true;
	}
	
	public virtual void Disable () {
		movementEnabled = false;
	}
	
	/// <summary>
	/// Must run before BackOff, ReturnToBaseline or LateUpdate, since it caches the transform those
	/// methods use and sets the inited flag.
	/// </summary>
	public virtual void Init () {
		originalPos = transform.position;
		originalRotationZ = transform.localEulerAngles.z;
		myTransform = transform;
		
		inited = true;
	}
	
	public virtual void Start () {
		playerController = (PlayerController) FindObjectOfType(typeof (PlayerController));
		
		if (!playerController)
			Debug.LogError("EnemyMovement couldn't find playerController in scene!");
		
		enemyController = (EnemyController) GetComponent(typeof (EnemyController));
	}
	
	/// <summary>
	/// Without animation, Z jumps to the target first, so backMoveFrom equals the target and
	/// LateUpdate finds nothing left to slide. The X switch does nothing in BackingOff mode, and
	/// the mode stays BackingOff after arrival.
	/// </summary>
	public virtual void BackOff (float duration, bool animated) {
		if(!animated) {
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, backMoveRange.y);
		}
		
		backMoveTarget = backMoveRange.y;
		backMoveFrom = myTransform.position.z;
		backMoveDuration = duration;
		backMoveStart = Time.time;
		
		movementMode = MoveMode.BackingOff;
	}
	
	/// <summary>
	/// Works like BackOff but aims at backMoveRange.x; once LateUpdate sees Z within 0.01 of it,
	/// the mode returns to TowardsPlayer.
	/// </summary>
	public virtual void ReturnToBaseline (float duration, bool animated) {
		if(!animated) {
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, backMoveRange.x);
		}
		
		backMoveTarget = backMoveRange.x;
		backMoveFrom = myTransform.position.z;
		backMoveDuration = duration;
		backMoveStart = Time.time;
		
		movementMode = MoveMode.Returning;
	}
	
	public virtual void Dash (int side) {
		dashing = true;
	}
	
	public virtual void LateUpdate () {
		if (inited) {
			
			if (movementEnabled) {
				if (bobEnabled) {
					// Sways Z rotation between -zRotationBob and +zRotationBob degrees; with the
					// defaults that is ±10 degrees, one cycle about every 0.9 s (2π/7).
					myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y, Mathf.Cos(Time.time * zRotationSpeed) * zRotationBob);
					myTransform.localEulerAngles = new Vector3(Mathf.Cos(Time.time * xRotationSpeed) * xRotationBob, myTransform.localEulerAngles.y, myTransform.localEulerAngles.z);
				}
				
				switch (movementMode) {
				// Steps X toward the player's X by maxCloseMoveSpeed per second, clamped so it
				// never passes it: from 0, with the player at 0.01, speed 1 and a 0.02 s frame, X
				// stops at 0.01. If X already equals the player's, the else branch clamps to that
				// same value and X stays put.
				case MoveMode.TowardsPlayer:
					if(myTransform.position.x < playerController.GetXPosition()) {
						float moveAmount = maxCloseMoveSpeed * Time.deltaTime;
						float moveX = Mathf.Clamp(myTransform.position.x + moveAmount, myTransform.position.x, playerController.GetXPosition());
						myTransform.position = new Vector3(moveX, myTransform.position.y, myTransform.position.z);
					} else {
						
						float moveAmount = -(maxCloseMoveSpeed * Time.deltaTime);
						float moveX = Mathf.Clamp(myTransform.position.x + moveAmount, playerController.GetXPosition(), myTransform.position.x);
						myTransform.position = new Vector3(moveX, myTransform.position.y, myTransform.position.z);
					}
					break;
				case MoveMode.BackingOff:
					break;
				case MoveMode.Returning:
					break;
				case MoveMode.Defense:
					
					// Steps X away from the player's X and keeps it within ±movementRange: at X
					// 1.99 with the player to the left, a 0.02 step would give 2.01, which is
					// clamped to 2.
					float moveAmount2 = maxCloseMoveSpeed * Time.deltaTime;
					
					if(myTransform.position.x < playerController.GetXPosition()) {				
						float moveX = Mathf.Clamp(myTransform.position.x - moveAmount2, -movementRange, movementRange);
						myTransform.position = new Vector3(moveX, myTransform.position.y, myTransform.position.z);
					} else {
						float moveX = Mathf.Clamp(myTransform.position.x + moveAmount2, -movementRange, movementRange);
						myTransform.position = new Vector3(moveX, myTransform.position.y, myTransform.position.z);
					}
					break;
				case MoveMode.Still:
					
					break;					
				}
				
				// Runs after the mode switch, so it overwrites any Y change; Y swings within
				// originalPos.y ± bobAmount and sits at originalPos.y - 0.05 at time zero with the
				// defaults.
				if (bobEnabled) {
					float bob = originalPos.y - (bobAmount * Mathf.Cos(Time.time * bobSpeed));
					myTransform.position = new Vector3(myTransform.position.x, bob, myTransform.position.z);
				}
			} else {
				if (bobEnabled) {
					// LerpAngle is used because localEulerAngles come back in 0 to 360, so 350
					// eases up through 360 to 0 instead of down through 180.
					myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y, Mathf.LerpAngle(myTransform.localEulerAngles.z, 0, Time.deltaTime * zRotationSpeed));
					myTransform.localEulerAngles = new Vector3(Mathf.LerpAngle(myTransform.localEulerAngles.x, 0, Time.deltaTime * xRotationSpeed), myTransform.localEulerAngles.y, myTransform.localEulerAngles.z);
				}
			}
		
			// Sits outside the movementEnabled check, so a back-off or return keeps sliding while
			// movement is disabled.
			if (movementMode == MoveMode.BackingOff || movementMode == MoveMode.Returning) {
				if(Mathf.Abs(backMoveTarget - myTransform.position.z) > 0.01f) {
					// A zero duration snaps straight to the target, which also keeps the progress
					// division below from dividing by zero.
					if(backMoveDuration == 0) {
						myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, backMoveTarget);
					} else {
						// With duration 1 and 0.5 s elapsed, p is 0.5 and Hermite gives a Z
						// between backMoveFrom and backMoveTarget; at p of 1 or more Z snaps to
						// the target.
						float p = (Time.time - backMoveStart)/backMoveDuration;
						if(p < 1) {
							float nextPos = Mathfx.Hermite(backMoveFrom, backMoveTarget, p);
							myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, nextPos);
						} else {
							myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, backMoveTarget);
						}
					}
				} else {
					// Within 0.01 of the target, a return snaps exactly onto it and resumes
					// chasing the player; a back-off just holds.
					if (movementMode == MoveMode.Returning) {
						myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, backMoveTarget);
						movementMode = MoveMode.TowardsPlayer;
					}
				}
			}
		}
		
	}
}
