/*
 * Turns and stretches an arrow to show the wind. UpdateWind records the current yaw, the target
 * yaw and a target Z scale and restarts a timer. Update then interpolates toward them for two
 * seconds.
 */
using UnityEngine;


[System.Serializable]
public class ArrowRotation : MonoBehaviour {

    private float initEulerY, endEulerY;
    private float scale;
    private float elapsedTime;

    public virtual void UpdateWind(float force, float angle, float maxStrenght)
    {
        this.initEulerY = transform.eulerAngles.y * Mathf.PI / 180;
        // Angles are held in radians. The given angle is turned back by a quarter turn.
        this.endEulerY = angle - Mathf.PI / 2;
        // Example: force equal to maxStrenght gives scale 2, and zero force gives 1.
        this.scale = 1.0f + force / maxStrenght;
        this.elapsedTime = 0.0f;
    }

    public virtual void Update()
    {
        this.elapsedTime += Time.deltaTime;
        if (this.elapsedTime <= 2.0f)
        {
            // Lerps from the current Z scale each frame, so it closes on the target faster than
            // linearly.
            transform.localScale = new Vector3(1, 1, Mathf.Lerp(transform.localScale.z, this.scale, this.elapsedTime / 2.0f));
            transform.rotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(this.initEulerY, this.endEulerY, this.elapsedTime / 2.0f) * 180 / Mathf.PI, 180));
        }
    }
}
