/*
 * Drives the runner once StartRunning is called. A vertical swipe steps a target lane among four
 * heights from limitDown to limitUp, and the runner glides toward that height. Holding the pointer
 * steers it horizontally after the finger's drag. Each frame the position is clamped to the limits
 * and z follows the height. Trigger contacts add or subtract points through the ScorerManager, and
 * harmful ones call Crash, which sets the Hit animation value, shakes the camera and reports
 * damage. After EndRunning the runner only drifts right.
 */
using UnityEngine;

[System.Serializable]
public class Runner : MonoBehaviour {

	// Run control variables
	public float xAccel = 5f;
	public float xDeccel = 2f;
	public float ySpeed = 10f;
	
	public float limitUp = 12f;
	public float limitDown = -60f;
	public float limitLeft = -48f;
	public float limitRight = 50f;
	
	// Carril control variables 
	int carril; // 0 -> Izq / 3 -> Derecha
	int maxCarriles = 4;
	
	// Auxiliar control variables
	float wantedPos = 0f;
	/// <summary>
	/// Depth range: z runs from x at limitDown to y at limitUp.
	/// </summary>
	Vector2 harcodedZMargin = new Vector2(473, 543);
	Vector2 zyMargins = new Vector2(0 , 0);

	// Input control variables
	public float accelSensibility = 0.2f;
	
	bool isRunning = false;
	
	Vector3 runDir = new Vector3(0 , 0 , 0);
	float inputLimitMagnitude = 135;
	
	float lifeSinceFingerUp = 0;
	
	float tapTime = 0.5f;
	
	// Animation control variables

	bool runningEnd = false;

	bool animationRunning = false;
	int animationStatus = 0;
	
	// Input control variables
	Vector2 mouseTempPosition = new Vector2();
	
	bool canMoveVert = true;

	/// <summary>
	/// Starts at the top lane, matching the start height of limitUp.
	/// </summary>
	int wantedCarril = 3;
	/// <summary>
	/// Pixels of vertical drag from the press point that count as a swipe.
	/// </summary>
	float inputYMargin = 40f;
	
	bool canHandleDamage = true;

	ScorerManager scorerManager;

	// Use this for initialization
	public virtual void Start () {

		isRunning = false;
		runDir = new Vector3(0, 0, 0);
		
		// With the defaults this is (70, 72): the z span and the height span.
		zyMargins = new Vector2(this.harcodedZMargin.y - this.harcodedZMargin.x,  this.limitUp - this.limitDown);
		
		// Posición vertical de inicio
		wantedPos = limitUp;
		Vector3 startPos = this.transform.position;
		startPos.y = limitUp;
		this.transform.position = startPos;

		// Needs an object tagged MissionController carrying a ScorerManager; otherwise this line
		// throws.
		scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(ScorerManager));
	}
	
	public virtual void StartRunning () {
	
		this.GetComponent<Animator>().SetInteger("Hit" , 0);

		isRunning = true;
	}
	
	public virtual void EndRunning () {
		Run();
		runningEnd = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(!isRunning) return;
		
		if(runningEnd){
			Vector3 endPos = this.transform.position;
			// Ending drift: 5 units per second rightward, with no input, lane glide or clamping.
			endPos.x = this.transform.position.x + 5*Time.deltaTime;
			this.transform.position = endPos;
			return;
		}
	
		if(animationStatus == 1 && !animationRunning) this.Run();
	
		this.Move();
	
	}
	
	public virtual void Move(){
	
		lifeSinceFingerUp += Time.deltaTime;

		// Detectar tap
		if(Input.GetMouseButtonDown(0)) {
			
			// The press frame only records the start point and allows one lane change; movement
			// resumes on the next frame.
			mouseTempPosition = Input.mousePosition; 
			canMoveVert = true;
			return;
		}
		// Detectar swipe
		if(Input.GetMouseButton(0)){
		
			// The defaults give (12 - -60) / 3 = 24, so the lanes sit at -60, -36, -12 and 12.
			float step = (limitUp - limitDown) / (this.maxCarriles - 1);
			
			Vector3 tempPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			tempPosition = Camera.main.ScreenToWorldPoint (tempPosition);
			// The runner's position shifted by the finger's world-space drag since the press.
			tempPosition = this.transform.position + (tempPosition - Camera.main.ScreenToWorldPoint(mouseTempPosition));
			
			// Input control
			if(canMoveVert) {

				if(Input.mousePosition.y > inputYMargin + mouseTempPosition.y) { // Swipe dalt
				
					wantedCarril ++;
					// One lane change per press, however far the drag goes.
					canMoveVert = false;
				}
				else if (Input.mousePosition.y < mouseTempPosition.y - inputYMargin){ // Swipe baix
					
					wantedCarril --;
					canMoveVert = false;
				}
				
				wantedCarril = Mathf.Clamp(wantedCarril , 0 ,3);
				if(wantedCarril == 0) wantedPos = limitDown;
				if(wantedCarril == 1) wantedPos = limitDown + step;
				if(wantedCarril == 2) wantedPos = limitDown + 2*step;
				if(wantedCarril == 3) wantedPos = limitUp;
				
				
				
				
			} 
			
			Vector3 realPos = this.transform.position;
			realPos.z = 0;
			Vector3 tempDir = tempPosition - realPos;
			// runDir keeps its last value after release, so the runner keeps drifting until the
			// next drag.
			runDir = tempDir.normalized;
				// anar o tornar
			if(runDir.x < 0 && animationStatus == 0) runDir.x *= xDeccel;
			else runDir.x *= xAccel;
	
		}
		
		// Desplazamiento de carril
		
		runDir.z = 0;
		
		if(this.transform.position.y > wantedPos && animationStatus == 0) {
			Vector3 downPos = this.transform.position;
			downPos.y = this.transform.position.y - Time.deltaTime * ySpeed;
			this.transform.position = downPos;
		}

		if(this.transform.position.y < wantedPos && animationStatus == 0) {
			Vector3 upPos = this.transform.position;
			upPos.y = this.transform.position.y + Time.deltaTime * ySpeed;
			this.transform.position = upPos;
		}
			
		this.transform.position += runDir * Time.deltaTime;  
		
		// Nos aseguramos de que siempre nos mantenemos dentro de los límites
		Vector3 clampedYPos = this.transform.position;
		clampedYPos.y = Mathf.Clamp(this.transform.position.y, limitDown, limitUp);
		this.transform.position = clampedYPos;

		Vector3 clampedXPos = this.transform.position;
		clampedXPos.x = Mathf.Clamp(this.transform.position.x, limitLeft, limitRight);
		this.transform.position = clampedXPos;

		Vector3 depthPos = this.transform.position;
		// Example with the defaults: y -60 gives z 473, y 12 gives 543, and y -24 gives 473 + 70 *
		// 36 / 72 = 508.
		depthPos.z = harcodedZMargin.x + this.zyMargins.x * ((this.transform.position.y - limitDown)/ this.zyMargins.y) ;
		this.transform.position = depthPos;
	}
	
	public virtual void Crash(float damage){
		
		this.GetComponent<Animator>().SetInteger("Hit" , 1);

		Camera.main.GetComponent<CamShake>().Shake();
		this.canHandleDamage = false;
		// Hit returns to 0 after 0.3 seconds through Run.
		this.Invoke("Run" ,0.3f);
		
		GameObject.FindGameObjectWithTag("MissionController").GetComponent<ScorerManager>().DoDamage(damage);
	}
	
	public AudioClip itemSound;
	public AudioClip barrelSound;
	
	public virtual void OnTriggerEnter (Collider other){
	
		// After EndRunning, contacts have no effect.
		if(this.runningEnd) return;

		// Bokata adds 100 and Katxi 500; Enemy subtracts 250 with damage 10; Bull subtracts 500
		// with damage 25 and, unlike the others, is not destroyed.
		if(other.gameObject.tag == "Bokata"){
			other.gameObject.GetComponent<Blocker>().Destroy();
			scorerManager.AddPoints(100);
			if (itemSound) AudioSingleton.Instance.SetEffect (itemSound);

		} else if(other.gameObject.tag == "Katxi"){
			other.gameObject.GetComponent<Blocker>().Destroy();
			scorerManager.AddPoints(500);
			if (itemSound) AudioSingleton.Instance.SetEffect (itemSound);

		} else if(other.gameObject.tag == "Enemy"){
			scorerManager.SubPoints(250);
			other.gameObject.GetComponent<Blocker>().Destroy();
			this.Crash(10f);
			if (barrelSound) AudioSingleton.Instance.SetEffect (barrelSound);

		} else if(other.gameObject.tag == "Bull"){
			scorerManager.SubPoints(500);
			this.Crash(25f);
		}
	}
	
	public virtual void Run(){
		this.GetComponent<Animator>().SetInteger("Hit" , 0);
	}
}
