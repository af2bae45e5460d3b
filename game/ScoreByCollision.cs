/*
 * Scores one dartboard. A player hit awards points by how near it lands to the centre in the x-z
 * plane. If the camera rises above the board, that counts as a miss costing 10 damage. Either way
 * the result feeds Mission_2's skill difficulty and the board is destroyed; it also destroys
 * itself once the mission ends.
 */
using UnityEngine;

public class ScoreByCollision : MonoBehaviour {

	public int pointLost = -1000;
	public int pointGain = 1000;
	
	
	private float MAX_DISTANCE = 3.5f;
	
	Camera mainCamera;
	ScorerManager scorerManager;
	Mission_2 mission;
	
	bool showGUI = false;
	
	SpamPool spamPool;

	public Renderer pointRenderer;
	
	public void Start()
	{
		mainCamera = (Camera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera));
		scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(ScorerManager));
		mission = (Mission_2)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(Mission_2));
		spamPool = (SpamPool)GameObject.FindGameObjectWithTag("SpamPool").GetComponent(typeof(SpamPool));
	}
	
	public void Update()
	{
		if (mission.isEnd)
			Destroy(gameObject);
		else if (mainCamera.transform.position.y > transform.position.y)
		{
			scorerManager.DoDamage(10);
			mission.AddSkillDifficulty(pointLost);
			Destroy(gameObject);
		}
	}
	
	public void LateUpdate()
	{
		// Hides the board and its point label while the game is paused at timeScale 0.
		renderer.enabled = !Mathf.Approximately(Time.timeScale, 0);
		pointRenderer.enabled = !Mathf.Approximately(Time.timeScale, 0);
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if ("Player" == other.tag)
		{
			float distance = Mathf.Sqrt(Mathf.Pow(gameObject.transform.position.x - other.transform.position.x, 2) + Mathf.Pow(gameObject.transform.position.z - other.transform.position.z, 2));

			// ratio goes from 0 at the centre to 1 at the rim; with width 6 and distance 1.5, ratio is 0.5.
			float ratio = Mathf.Clamp(distance / (collider.bounds.size.x * 0.5f), 0, 1);
			
			
			float points = pointGain * (1 - ratio);
			scorerManager.AddPoints((int)points);
			// Hits above half of pointGain raise skill difficulty and hits below it lower it; with
			// pointGain 1000, 800 points adds 300.
			mission.AddSkillDifficulty(points - (pointGain * 0.5f));
			// Survival shows no popup and instead passes DoDamage a negative amount,
			// -3·points/600, so 600 points gives -3.
			if (points > 0 && !mission.IsSurvival())
			{
				spamPool.ShowAndHide(SpamPool.Graphic.Spam, points, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z - 3), Quaternion.Euler(0, 180, 180), 0.5f, 1, other.gameObject);
				
			}
			else if (mission.IsSurvival())
				scorerManager.DoDamage(-3 * (points / 600));
		    Destroy(gameObject);
		}
	}
}
