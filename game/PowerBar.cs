/*
 * Drives a power meter that consecutive hits fill and misses drain. Once power passes
 * powerActivation, a button scales in and pulses between endScale and scalePerc of it. Activate
 * hides the button and drains power over time, and while active GetDamage returns minus deltaTime.
 * Update sets the meter's y scale to its starting value at zero power and shrinks it to 0 at
 * MAX_POWER.
 */
using UnityEngine;

[System.Serializable]
public class PowerBar : MonoBehaviour {
  public float powerActivation = 20f;
  public float increment;
  public GameObject meter;
  public GameObject button;
  public float speed = 1;
  public bool doBoing = true;

  public float boingTime = .5f;
  public float scalePerc = .95f;
  public Sprite onClickTexture;
  private float power = 0f;
  private bool isActivated = false;
  private Vector3 endScale;
  private float maxBarScale;
  public AudioClip  activateSound; 

  [System.NonSerialized]
  private static float MAX_POWER = 100f;

  public virtual void Start() {
    // The meter's starting y scale is kept as its value at zero power.
    maxBarScale = meter.transform.localScale.y;
    meter.transform.localScale = new Vector3 (meter.transform.localScale.x,  0 , meter.transform.localScale.z);
    isActivated = false;
    endScale = button.transform.localScale;
    button.transform.localScale = Vector3.zero;
  }
  
  public virtual void Hit() {
    // Gains grow with the streak; three hits from zero add 1+2+3=6, capped at 100.
    increment ++;
    power +=  increment;
    power = ((power < MAX_POWER)? power: MAX_POWER);
    // The button is shown only while its x scale is under 0.1.
    if (!(powerActivation >= power) && !isActivated)
      if (!(button.transform.localScale.x >= .1f))
	ShowButton();
  }
  
  public virtual void Miss() {
    // A miss ends the streak and costs 3, never below 0.
    increment = 0;
    power -= 3;
    power = ((power >= 0)? power: 0);
    if (!(powerActivation <= power) && !isActivated)
      if (!(button.transform.localScale.x <= .1f))
	HideButton();
  }
  
  public virtual void Update() {
    if (isActivated) {
      // At speed 1 a full bar of 100 drains in 100 seconds; activation ends when power reaches 0.
      power -= speed * Time.deltaTime;
      power = ((power >= 0)? power: 0);
      isActivated = !(0 == power);
    } 
    meter.transform.localScale = new Vector3(meter.transform.localScale.x, Mathf.Lerp(maxBarScale, 0, power/MAX_POWER), meter.transform.localScale.z);
  }

  public virtual void Activate() {
    if (null != activateSound)
      AudioSingleton.Instance.SetEffect(activateSound);
    isActivated = true;
    HideButton ();
  }
  
  public virtual bool IsActivated() {
    return isActivated;
  }
  
  public virtual void ShowButton() {
    LeanTween.cancel(button);
    LeanTween.scale(button, endScale, boingTime, new object[]{"ease", LeanTweenType.linear});
    if (doBoing)
      Invoke ("Boing", boingTime);
  }
  
  public virtual void HideButton() {
    // Ends the Boing pulse, which ShowButton starts again.
    CancelInvoke();
    LeanTween.cancel(button);
    LeanTween.scale (button, Vector3.zero, boingTime, new object[]{"ease", LeanTweenType.linear});
  }
  
  public virtual void Boing() {
    if (!isActivated) {
      // Boing and BoingBack call each other every boingTime until the bar is activated.
      LeanTween.scale(button, scalePerc * endScale, boingTime, new object[]{"ease", LeanTweenType.linear});
      Invoke("BoingBack", boingTime);
    }
  }

  public virtual float GetDamage () {
    return (!isActivated) ? 0: -Time.deltaTime;
  }
  
  public virtual void BoingBack() {
    if (!isActivated) {
      LeanTween.scale(button, endScale, boingTime, new object[]{"ease", LeanTweenType.linear});
      Invoke("Boing", boingTime);
    }
  }
}
