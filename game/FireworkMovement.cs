/*
 * Moves the player object once per physics step. Its Rigidbody velocity becomes input movement
 * plus the wind, propulsion and handicap vectors set from outside. X and Z are then clamped inside
 * a boundary. The renderer, line, trail and particle renderers are hidden while the time scale is
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class FireworkMovement : MonoBehaviour {

	public float speed = 10;
	public LineRenderer lineRenderer;
	public TrailRenderer trailRenderer;
    public ParticleSystemRenderer particleSystemRenderer;
	private Vector2 boundary;
	private Vector3 windForce;
	private Vector3 propulsion;
	private bool isControl;
    private Vector3 handicap;

	public virtual void Start()
	{
        this.windForce = Vector3.zero;
		this.isControl = false;
	}
	
	public virtual void FixedUpdate()
	{
        Move();
	}

    public virtual void LateUpdate()
    {
        GetComponent<Renderer>().enabled = ! Mathf.Approximately(Time.timeScale, 0f);
        lineRenderer.enabled = ! Mathf.Approximately(Time.timeScale, 0f);
        trailRenderer.enabled = ! Mathf.Approximately(Time.timeScale, 0f);
        particleSystemRenderer.enabled = ! Mathf.Approximately(Time.timeScale, 0f);
    }

    public virtual void SetBoundary (Vector2 _boundary)
    {
        // x limits X and y limits Z, each as a range from minus to plus that value. Until this is
        // called, the zero default pins both axes at 0.
        this.boundary = _boundary;
    }

    public virtual void SetWindForce (Vector3 _windForce)
    {
        this.windForce = _windForce;
    }

    public virtual void SetPropulsion (Vector3 _propulsion)
    {
        this.propulsion = _propulsion;
    }

    public virtual void SetHandicap (Vector3 _handicap)
    {
        this.handicap = _handicap;
    }
	
	void Move()
	{
		rigidbody.velocity =  GetMovement() + this.windForce + this.propulsion + this.handicap;
		// Clamps after the velocity is set, so the object can never leave the boundary even when
		// wind pushes outward.
		rigidbody.position = new Vector3 (Mathf.Clamp(rigidbody.position.x, -this.boundary.x, this.boundary.x), rigidbody.position.y, Mathf.Clamp(rigidbody.position.z, -this.boundary.y, this.boundary.y));
    }
	
	Vector3 GetMovement()
	{
        float dx, dy;
        // Uses the keyboard or joystick axis only when the accelerometer reads exactly zero on
        // that axis.
        if (Input.acceleration.x == 0)
        {
            dx = Input.GetAxis("Horizontal");
        }
        else
        {
            dx = Input.acceleration.x;
        }

        if (Input.acceleration.z == 0)
        {
            // Negated, so the Vertical axis moves along Z opposite to its sign.
            dy = -Input.GetAxis("Vertical");
        }
        else
        {
            // The 0.5 offset makes a reading of -0.5 mean no movement. For example, z = -0.2 gives
            // dy 0.3, which speed 10 turns into 3.
            dy = Input.acceleration.z + 0.5f;
        }
        return new Vector3(dx * speed, 0, dy * speed);
        
    }
}
