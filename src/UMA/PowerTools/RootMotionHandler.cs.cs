/*
 * Applies an Animator's root motion to a separate receiver transform instead of to the animated
 * object itself.
 */
namespace UMA.PowerTools
{
	using UnityEngine;
	
	public class RootMotionHandler : MonoBehaviour {
		public Animator animator;
		public Transform rootMotionReceiver;
		// Use this for initialization
		void Start () {
			// This can be null before a build exists; the auto-loader assigns the animator later.
			animator = GetComponent<Animator>();
		}
		
		void OnAnimatorMove(){
			if(animator!=null){
				rootMotionReceiver.localPosition+=animator.deltaPosition;
				rootMotionReceiver.localRotation*=animator.deltaRotation;
			}
		}
	}
}
