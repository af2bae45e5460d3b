/*
 * Each LateUpdate places this object at the player's position, with X and Z divided by
 * prespective, plus the offset taken from its starting position.
 */
using UnityEngine;

[System.Serializable]
public class FollowFirework : MonoBehaviour {

    public GameObject player;
    public float prespective = 1f;
    public Vector3 offset;

    public virtual void Start()
    {
        this.offset = transform.position;
    }

	public virtual void LateUpdate () {
        transform.position = 
            new Vector3(
                player.transform.position.x / this.prespective,
                player.transform.position.y,
                player.transform.position.z / this.prespective) + this.offset;
	}
}
