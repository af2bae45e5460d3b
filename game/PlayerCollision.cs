/*
 * Handles the player's trigger hits on objects tagged FallingStuff. It adds points to
 * ScorerManager and adds to skillPoints, which Mission_6 turns into skill difficulty. It then
 * applies damage, an explosion animation and a sound according to the object's type, and always
 * plays the bounce.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerCollision : MonoBehaviour {
	ScorerManager scorerManager;
	public Animator animator;
	public Animator goodExplosion;
	public Animator badExplosion;
	public float skillPoints = 0;

	public AudioClip boomSound;
	public AudioClip itemSound;
	public AudioClip boingSound;
	
	public void Start () {
		// The ScorerManager comes from the object tagged MissionController, so that object must
		// exist when Start runs.
		scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(ScorerManager));
	}
	
	public void OnTriggerEnter2D(Collider2D other) {
		Debug.Log("collision on fallign!");
		if("FallingStuff" == other.tag) {
			FallingStuff fallingStuff = (FallingStuff)other.gameObject.GetComponent(typeof(FallingStuff));
			scorerManager.AddPoints((int)fallingStuff.GetPoints());
			skillPoints += fallingStuff.GetSkillPoints();
			fallingStuff.Caught();
			if (fallingStuff.IsBadStuff ()) {
				scorerManager.DoDamage (fallingStuff.GetDamage ());
				badExplosion.SetTrigger ("Boom");
				AudioSingleton.Instance.SetEffect(boomSound);
			} else if (fallingStuff.IsGoodStuff ()) {
				scorerManager.DoDamage(fallingStuff.GetDamage());
				goodExplosion.SetTrigger("Ray");
				AudioSingleton.Instance.SetEffect(itemSound);
			}else if (fallingStuff.IsManStuff ())
				AudioSingleton.Instance.SetEffect(boingSound);
			animator.SetTrigger("bounce");
		}
	}
}
