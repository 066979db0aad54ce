/*
 * Applies a speed factor to the object's Animator at start and whenever SetAnimationSpeed is
 * called.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour{
	public float speed=1;
	private Animator animator;
	
	public virtual void Start(){
		animator=(Animator)gameObject.GetComponent(typeof(Animator));
		animator.speed=speed;
	}
	
	/// <summary>
	/// Relies on Start having already cached the animator.
	/// </summary>
	public virtual void SetAnimationSpeed(float spd){
		speed=spd;
		animator.speed=speed;
	}
}
