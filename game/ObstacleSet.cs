/*
 * Spawns obstacles from a pool of 20 Blocker instances plus one barrel and one katxi instance.
 * Repeating timers, started by StartMoving and cancelled by EndRunning, drive the spawns. Each
 * wave is a line of ten blockers in one of four lanes. Update scrolls the background texture at
 * the speed set through Accelerate.
 */
using UnityEngine;

[System.Serializable()]
public class ObstacleSet : MonoBehaviour {
	
	float limitUp = 4;
	float limitDown = -25;
	
	bool isRunning;
	

	public MeshRenderer backMesh;
	public GameObject obstacle;
	GameObject[] obstacleList;
	int actObstacle;
	public GameObject barrel;
	public GameObject katxi;
	
	float speed;
	float waveY;
	int barrelCount;
	
	public virtual void Start () {
		
		isRunning = false;
		
		actObstacle = 0;
		obstacleList = new GameObject[20];
		for(int i = 0;i < 20;i++)
			obstacleList[i] = (GameObject)Instantiate(obstacle, new Vector3(50, 0, 0), Quaternion.Euler(0,0,0));
		
		// The prefab fields are overwritten with their single instances, so every later launch
		// reuses the same barrel or katxi.
		barrel = (GameObject)Instantiate(barrel, new Vector3(50, 0, 0), Quaternion.Euler(0,0,0));
		katxi = (GameObject)Instantiate(katxi, new Vector3(50, 0, 0), Quaternion.Euler(0,0,0));
		
		
		
	}




	public virtual void StartMoving(){
		isRunning = true;
		InvokeRepeating("CreateObstacle", 2, 8);
		InvokeRepeating("LaunchBarrel", 6, 4);
		InvokeRepeating("LaunchKatxi", 6, 4);
	}
	
	
	public virtual void EndRunning(){
		isRunning = true;
		CancelInvoke("CreateObstacle");
		CancelInvoke("LaunchBarrel");
		CancelInvoke("LaunchKatxi");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(!isRunning) return;
		if(backMesh) {
			// At speed 20, the offset moves 0.2 per second.
			Vector2 offset = new Vector2(backMesh.material.mainTextureOffset.x+((speed*Time.deltaTime)/100), 0);		
			backMesh.material.mainTextureOffset = offset;		
		}
		
	}
	
	
	public virtual void CreateObstacle(){
		
		// The int overload gives 0 to 4. Values 3 and 4 both map to lane -25, so the bottom lane
		// comes up twice as often.
		waveY = Random.Range(0,5);
		Debug.Log("OBJETOS EN CARRIL : "+waveY);
		if(waveY == 0) waveY = 4;
		else if(waveY == 1) waveY = -5;
		else if(waveY == 2) waveY = -15;		
		else waveY = -25;		
		
		
		for(int i = 0; i < 10; i++){
			// Ten obstacles 0.75 seconds apart form one line; they share waveY, so waves
			// must not overlap.
			Invoke("LaunchObstacle",i*0.75f);
		}
		
	}
	
	public virtual void LaunchObstacle(){
		
		// Each launch lifts the line by 0.2, so a wave starting at -5 ends at -3.
		waveY += 0.2f;
		((Blocker)obstacleList[actObstacle].GetComponent(typeof(Blocker))).Activate(new Vector3(5,waveY,0));
		actObstacle++;
		// The index wraps after 20 launches, two full waves, reactivating the oldest blocker.
		if(actObstacle >= 20) actObstacle = 0;
	}
	
	public virtual void LaunchBarrel(){
		barrelCount++;
		float tempY = Random.Range(limitDown,limitUp);
		if(barrelCount > 5){
			barrelCount = 0;
			// Every sixth barrel is aimed at the Runner's current height.
			tempY = GameObject.Find("Runner").transform.position.y;
		}
		((Blocker)barrel.GetComponent(typeof(Blocker))).Activate(new Vector3(5,tempY,0));
		
	}
	
	public virtual void LaunchKatxi(){
		((Blocker)katxi.GetComponent(typeof(Blocker))).Activate(new Vector3(5,Random.Range(limitDown,limitUp),0));
	}
	
	public virtual void Accelerate(float newSpeed){
		speed = newSpeed;
	}
	
}
