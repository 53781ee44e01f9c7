/*
 * Pins both feet to two target transforms during the Animator's IK pass, or releases them so the
 * animation alone places the feet.
 */
using UnityEngine;

 [RequireComponent (typeof(Animator))]  
 public class FootIK : MonoBehaviour {

     protected Animator animator;

     public Transform leftFootObj=null; // The transform of our left ik GameObject
     public Transform rightFootObj=null; // The transform of our right ik GameObject

     public bool ikActive = true;

     void Start () 
     {
         animator = GetComponent<Animator>();
     }

     /// <summary>
     /// Unity calls this in the IK pass of a layer with IK enabled, so the weights are set again on
     /// every pass.
     /// </summary>
     void OnAnimatorIK()
     {
         if(animator) 
         {
             if ( ikActive )
             {
                 // Full weight makes the feet follow the targets exactly rather than blending with
                 // the animation.
                 animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
                 animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
                 animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
                 animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
             
                 // A null target leaves that foot's IK position and rotation unset.
                 if (leftFootObj != null)
                 {
                     animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootObj.position);
                     animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootObj.rotation);
                 }
                     
                 if (rightFootObj != null)
                 {
                     animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootObj.position);
                     animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootObj.rotation);                    
                 }
             }
             else
             {
                 // Zero weights hand both feet back to the animation.
                 animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0);
                 animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 0);
                 animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0);
                 animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 0);
             }
         }
     }       
 }
