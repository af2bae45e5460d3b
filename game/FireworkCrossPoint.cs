/*
 * Shows a crosshair child on this object, under the player, while the player stands inside a
 * square margin around it on X and Z. Otherwise the crosshair is parked far away. Start finds the
 * child and sizes the margin from the collider. LateUpdate then moves and scales the crosshair
 * every frame.
 */
using UnityEngine;

[System.Serializable]
public class FireworkCrossPoint : MonoBehaviour {

    private float margin = 2.5f;
	GameObject player;
	Transform crossaim;
    Vector3 startScale;

	public virtual void Start () {
	    int i = 0;
        player = GameObject.FindGameObjectWithTag("Player");
        // Scans children in order until one is named Crossaim. With no such child, GetChild runs
        // past the last index and throws.
        while (null == crossaim)
        {
            if (transform.GetChild(i).name == "Crossaim")
                crossaim = transform.GetChild(i);
            i++;
        }
        
        // Replaces the 2.5 default with 40% of the collider width.
        this.margin = collider.bounds.size.x * 0.4f;
        this.startScale = transform.localScale;
	}
	
	public virtual void LateUpdate () {
        // Hides this renderer while the time scale is zero.
        GetComponent<Renderer>().enabled = ! Mathf.Approximately(Time.timeScale, 0f);
        if (player.transform.position.x > transform.position.x - this.margin && player.transform.position.x < transform.position.x + this.margin && player.transform.position.z > transform.position.z - this.margin && player.transform.position.z < transform.position.z + this.margin)
        {
            crossaim.transform.position = new Vector3(player.transform.position.x, transform.position.y - 0.1f, player.transform.position.z); // display modify            
            // Scales the crosshair by this object's and the player's X and Z scale relative to
            // this object's starting scale, times 0.05.
            crossaim.transform.localScale = new Vector3(transform.localScale.x * player.transform.localScale.x / this.startScale.x * 0.05f, crossaim.transform.localScale.y, transform.localScale.z * player.transform.localScale.z / this.startScale.z * 0.05f);
        }
        else
        {
            // Keeps the crosshair enabled but moves it to X 10000.
            crossaim.transform.position = new Vector3 (10000, crossaim.transform.position.y, crossaim.transform.position.z);
        }
	}
}
