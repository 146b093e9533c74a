/*
 * Attaches an event at time 0 to the idle, damage and jab clips, each calling onAnimBegan with a
 * tag string. Releasing the mouse button plays jab. When jab's event fires, onAnimBegan
 * immediately plays damage with StopAll, and every start is logged with Time.time so the log shows
 * when each start happens.
 */
using UnityEngine;

public class TestAnimationSameFrame : MonoBehaviour {

	public Animation anim;
	
	public virtual void Start () {
		SetUpAnimEvent("idle_01_L", "onAnimBegan", "idle", 0);
		SetUpAnimEvent("damage_01_L", "onAnimBegan", "damage", 0);
		SetUpAnimEvent("jab_01_L", "onAnimBegan", "jab", 0);
	}
	
	public virtual void onAnimBegan (AnimationEvent e) {
		Debug.Log (Time.time + " - "+ e.stringParameter +" animation began");
		if (e.stringParameter == "jab") {
			anim.Play("damage_01_L", PlayMode.StopAll);
			Debug.Log ("Started damage animation");
		}
	}

	public virtual void Update () {
		if (Input.GetMouseButtonUp (0)) 
			TestAnimSameFrame();
	}
	
	public virtual void TestAnimSameFrame () {
		Debug.Log(Time.time +" doing jab");
		anim.Play("jab_01_L");
	}

	public virtual void SetUpAnimEvent (string clipName, string functionName, string data, float time) {	
		var ae = new AnimationEvent();
		ae.functionName = functionName;
		ae.stringParameter = data;
		ae.time = time;
		// DontRequireReceiver stops Unity from logging an error when no component on the object
		// has a method with this name.
		ae.messageOptions = SendMessageOptions.DontRequireReceiver;
		anim[clipName].clip.AddEvent(ae);
	}
}
