using UnityEngine;

/// <summary>
/// Drives the right hand toward a target through IK. Unity calls OnAnimatorIK only on layers with
/// IK Pass enabled.
/// </summary>
public class SetHandIk : MonoBehaviour {
	
	protected Animator animator;
	public bool ikActive = false;
	public Transform rightHandObj = null;
	public Transform leftHandObj = null;
	public Transform lookObj = null;


	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
		
	}
	
	//a callback for calculating IK
	void OnAnimatorIK()
	{
		if(animator) {
			
			//if the IK is active, set the position and rotation directly to the goal. 
			if(ikActive) {
				
				if(rightHandObj != null) {
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
					animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);  
					animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandObj.rotation);
				}        
			}else          
			{
				// Zero weights return the right hand fully to its animated pose while IK is off.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0);  
			}
		}
	}
}
