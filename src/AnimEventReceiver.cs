/*
 * Forwards animation events raised by the model's clips to the assigned EnemyController, one
 * method per event, each passing the AnimationEvent on unchanged to the delegate method of the
 * same name. It keeps no state besides that reference, so these methods must sit on the same
 * object as the animating component for the events to reach them.
 */
using UnityEngine;

public class AnimEventReceiver : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before any clip fires an event; if it is unset, every forwarded call throws
	/// a NullReferenceException.
	/// </summary>
	public EnemyController @delegate;
	
	//INTERFACE METHODS
	//these get called from within the 3D object's animations
	//the functions defined here will dispatch them to their actual receiver
	
	//interface for jabbing cues, used to synchronize projector strikes
	//with animations
	public void onJabCueFinished(AnimationEvent e){
		@delegate.onJabCueFinished(e);
	}
	
	public void onHookCueFinished(AnimationEvent e){
		@delegate.onHookCueFinished(e);
	}
	
	public void onUppercutCueFinished(AnimationEvent e){
		@delegate.onUppercutCueFinished(e);
	}

	public void onEnemyHit(AnimationEvent e){
		@delegate.onEnemyHit(e);
	}

	public void onAttackDone(AnimationEvent e){
		@delegate.onAttackDone(e);
	}

	public void onGetUp(AnimationEvent e){
		@delegate.onGetUp(e);
	}
		
	public void onKnockdown(AnimationEvent e){
		@delegate.onKnockdown(e);
	}

	/// <summary>
	/// Skeleton variants get separate handlers, so those clips must name these events rather than
	/// onKnockdown.
	/// </summary>
	public void onSkeletonKnockdown(AnimationEvent e) {
		@delegate.onSkeletonKnockdown(e);
	}

	public void onSkeletonFunKOFall(AnimationEvent e) {
		@delegate.onSkeletonFunKOFall(e);
	}
		
	public void onDizzyDone(AnimationEvent e){
		@delegate.onDizzyDone(e);
	}

	public void onDamageDone(AnimationEvent e){
		@delegate.onDamageDone(e);
	}
	
	public void onIdleCycleComplete(AnimationEvent e){
		@delegate.onIdleCycleComplete(e);
	}
	
	public void onBlocking(AnimationEvent e){
		@delegate.onBlocking(e);
	}
	
	public void onBlockDone(AnimationEvent e){
		@delegate.onBlockDone(e);
	}
	
	public void onBlockingSide(AnimationEvent e){
		@delegate.onBlockingSide(e);
	}
	
	public void onBlockSideDone(AnimationEvent e){
		@delegate.onBlockSideDone(e);
	}
	
	public void onBlockShockDone(AnimationEvent e){
		@delegate.onBlockShockDone(e);
	}
	
	public void onBlockIdleDone(AnimationEvent e){
		@delegate.onBlockIdleDone(e);
	}
}
