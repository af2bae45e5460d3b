using UnityEngine;

[System.Serializable]
public class CalibrationDartboard : MonoBehaviour {

    public GameObject player;
    public Countdown countdown;
    bool _isCalibrating;
    //Move the calibration Dart up and down to face the player's Y coordinate
    public virtual void Update()
    {
        // Keeps the board 5 units above the player's height.
        Vector3 position = transform.position;
        position.y = player.transform.position.y + 5.0f;
        transform.position = position;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A non-player collider entering clears the flag without stopping the countdown.
        _isCalibrating = (other.gameObject.tag == "Player");
        if (_isCalibrating)
            countdown.StartCountdown(); 
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Only the player leaving stops the countdown.
        if (other.gameObject.tag != "Player")
            return;
        _isCalibrating = false;
        Debug.Log("countdown.Stop(): ");
        countdown.Stop();
    }

    public virtual bool IsCalibrated()
    {
        return countdown.isEnd;
    }
}
