/*
 * Moves one falling sprite of a given kind down each frame at a speed shared by every instance,
 * spins it, and deactivates it once it drops below boundary.y. Activate puts it back at height
 * boundary.x with its caught state cleared. Caught turns off its collider and rolls a random
 * sideways direction and force. After that, a Man piece bounces with fading strength while it
 * grows or shrinks, and a caught Good or Bad piece is deactivated on the next Update.
 * SetFallingType picks a random sprite, and the kind fixes what the damage, points, skill and
 * speed getters return.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FallingStuff : MonoBehaviour {
  /// <summary>
  /// Static, so changing it changes the fall rate of every piece at once.
  /// </summary>
  [System.NonSerialized]
  public static float fallingSpeed = 10;

  [System.Serializable]
  public enum Type {
    Man,
    Good,
    Bad
  }

  /// <summary>
  /// Defaults to Man, the first enum value, until SetFallingType is called.
  /// </summary>
  private FallingStuff.Type _type;
  private bool _isCaught ;
  /// <summary>
  /// Length in seconds of the caught bounce; _bounceTime counts down from it, and their ratio
  /// scales the bounce.
  /// </summary>
  public float BOUNCE_TIME = 3f;
  private float _bounceTime = 3f;
  /// <summary>
  /// _randomX and _randomZ are each -1 or 1 and _randomForce lies between 0.3 and 0.6, all rolled
  /// in Caught.
  /// </summary>
  private float _randomX;
  private float _randomZ;
  private float _randomForce;

  /// <summary>
  /// Back while falling and forward once caught, so a caught piece spins the other way.
  /// </summary>
  private Vector3 _rotationVector = Vector3.back;
  public float _initialScale = .4f;
  /// <summary>
  /// x is the spawn height used by Activate; y is the height below which Update removes the piece.
  /// </summary>
  public Vector2 boundary = new Vector2(7, -7);
  public Sprite[] manSprites;
  public Sprite[] goodSprites;
  public Sprite[] badSprites;

  private ScorerManager scorerManager;
  private PlayerCollision playerCollision;
  private SpriteRenderer spriteRenderer;

  /// <summary>
  /// Cached in Awake so SetFallingType can use it before Start has run.
  /// </summary>
  public virtual void Awake() {
    spriteRenderer = (SpriteRenderer )GetComponent (typeof(SpriteRenderer));
  }

  public virtual void Start() { 
    scorerManager = (ScorerManager) FindObjectOfType (typeof(ScorerManager)); 
    playerCollision = (PlayerCollision) FindObjectOfType (typeof(PlayerCollision));
  }

  public virtual void Update() {
    // The object is handled once it falls below boundary.y. An uncaught Man costs twice its skill
    // points, which is 60, plus 20 damage. Uncaught then resets it before it is deactivated.
    if (!(boundary.y <= transform.position.y)) {
      if (IsManStuff () && !_isCaught) {
	playerCollision.skillPoints -= 2 * GetSkillPoints ();
	scorerManager.DoDamage (GetDamage());
	Handheld.Vibrate ();
	Uncaught ();
      }
      // Deactivate does not leave Update, so the rotation and movement below still run this frame.
      Deactivate ();
    }
    // The spin rate is rolled again each frame, between 30 and 120 degrees per second.
    transform.Rotate (_rotationVector, Time.deltaTime * (30 + UnityEngine.Random.value*90));
    Vector3 position = transform.position;
    // With fallingSpeed 10 and a 0.02 s frame, y drops by 0.2.
    position.y = position.y - Time.deltaTime * fallingSpeed;
    transform.position = position;
    // Only a Man piece bounces; a caught Good or Bad piece is deactivated here instead.
    if (_isCaught) {
      if (IsManStuff()) {
	_bounceTime -= Time.deltaTime;
	position = transform.position;
	// The upward push starts at 1.25 times the fall. With fallingSpeed 10 and 1.5 s of 3 left, it
	// pushes up 6.25 units per second against a fall of 10, for a net fall of 3.75.
	position.y = position.y + Time.deltaTime * fallingSpeed*1.25f * (_bounceTime/BOUNCE_TIME);
	position.x = position.x + Time.deltaTime * fallingSpeed * _randomForce * (_bounceTime/BOUNCE_TIME) * _randomX;
	position.z = position.z + Time.deltaTime * fallingSpeed * _randomForce * (_bounceTime/BOUNCE_TIME) * _randomZ;
	transform.position = position;
	// Mathf.Lerp clamps its factor, so scale stops changing once _bounceTime passes zero. With
	// _initialScale 0.4 and force 0.5, z = -1 grows from 0.4 to 0.7 and z = 1 shrinks from 0.4 to
	// 0.2.
	if (Mathf.Approximately(_randomZ, -1f)) {
	  Vector3 localScaleV = transform.localScale;
	  localScaleV.y = _initialScale + Mathf.Lerp (1 - _initialScale, 0, _bounceTime/BOUNCE_TIME)*_randomForce;
	  localScaleV.x = localScaleV.y;
	  transform.localScale = localScaleV;
	} else if (Mathf.Approximately(_randomZ, 1f)) {
	  Vector3 localScaleV = transform.localScale;
	  localScaleV.y = _initialScale + Mathf.Lerp (-_initialScale, 0, _bounceTime/BOUNCE_TIME)*_randomForce;
	  localScaleV.x = localScaleV.y;
	  transform.localScale = localScaleV;
	}
      } else
	Deactivate ();
    }
  }
  
  public virtual void Activate () {
    gameObject.SetActive (true);
    Uncaught ();
    // Clears any leftover velocity; only y is moved, so x and z stay where they were.
    rigidbody2D.velocity = Vector2.zero;
    Vector3 position = transform.position;
    position.y = boundary.x;
    transform.position = position;
  }

  public virtual void Caught() {
    // Turning the collider off keeps a caught piece from colliding again.
    collider2D.enabled = false;
    _isCaught = true;
    _rotationVector = Vector3.forward;
    _randomX = UnityEngine.Random.value <= .5f ? -1f : 1f;
    _randomZ = UnityEngine.Random.value <= .5f ? -1f : 1f;
    _randomForce = 0.3f + UnityEngine.Random.value * .3f;
  }
 
  /// <summary>
  /// Unlike Uncaught, only turns off the collider and keeps the caught state and motion.
  /// </summary>
  public virtual void Ended() {
    collider2D.enabled = false;
  }

  public virtual void Uncaught() {
    _isCaught = false;
    collider2D.enabled = true;
    _bounceTime = BOUNCE_TIME;
    _rotationVector = Vector3.back;
    // Only x and y are reset; z scale is left as it is.
    Vector3 localScaleV = transform.localScale;
    localScaleV.y = _initialScale;
    localScaleV.x = _initialScale;
    transform.localScale = localScaleV;
  }

  public virtual float GetDamage() {
    float damage = 0;
    switch (_type) {
      case FallingStuff.Type.Man:
        damage = 20;
        break;
      case FallingStuff.Type.Good:
        // Good is the only kind with negative damage.
        damage = -1;
        break;
      case FallingStuff.Type.Bad:
        damage = 3;
        break;
    }
    return damage;
  }

  public virtual float GetPoints() {
    float points = 0;
    switch (_type) {
      case FallingStuff.Type.Man:
        points = 250;
        break;
      case FallingStuff.Type.Good:
        points = 50;
        break;
      case FallingStuff.Type.Bad:
        points = 0;
        break;
    }
    return points;
  }

  public virtual float GetSkillPoints() {
    float skillPoints = 0;
    switch (_type) {
      case FallingStuff.Type.Man:
        skillPoints = 30;
        break;
      case FallingStuff.Type.Good:
        skillPoints = 20;
        break;
      case FallingStuff.Type.Bad:
        skillPoints = -50;
        break;
    }
    return skillPoints;
  }

  public virtual float GetSpeedReduction() {
    float speedReduction = 0;
    switch (_type) {
      case FallingStuff.Type.Man:
        speedReduction = 1;
        break;
      case FallingStuff.Type.Good:
        speedReduction = 1;
        break;
      case FallingStuff.Type.Bad:
        speedReduction = .01f;
        break;
    }
    return speedReduction;
  }

  public virtual void Deactivate () {
    gameObject.SetActive (false);
  }

  public virtual void SetFallingType(Type type) {
    _type = type;
    switch(_type) {
      case FallingStuff.Type.Man:
        // Random.Range with ints excludes its maximum, so any sprite index can come up; an empty
        // array throws here.
        spriteRenderer.sprite = manSprites[UnityEngine.Random.Range(0, manSprites.Length)];
        break;
      case FallingStuff.Type.Good:
        spriteRenderer.sprite = goodSprites[UnityEngine.Random.Range(0, goodSprites.Length)];
        break;
      case FallingStuff.Type.Bad:
        spriteRenderer.sprite = badSprites[UnityEngine.Random.Range(0, badSprites.Length)];
        break;
    }
  }

  public virtual Type GetFallingType() {
    return _type;
  }

  public virtual bool IsBadStuff() {
    return _type == FallingStuff.Type.Bad;
  }

  public virtual bool IsGoodStuff() {
    return _type == FallingStuff.Type.Good;
  }

  public virtual bool IsManStuff() {
    return _type == FallingStuff.Type.Man;
  }
}
