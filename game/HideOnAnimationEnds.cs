/*
 * Every frame, shows the renderer unless layer 0's Animator state is "Base Layer.Hide".
 */
using UnityEngine;

[System.Serializable]
public class HideOnAnimationEnds : MonoBehaviour {
	
	public virtual void Update ()
	{
		gameObject.renderer.enabled = ((Animator)gameObject.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).nameHash != Animator.StringToHash("Base Layer.Hide");
	}
}
