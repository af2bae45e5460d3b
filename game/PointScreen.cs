using UnityEngine;

/// <summary>
/// The result screen: shown at the round's end with the points from ScorerManager.
/// </summary>
[System.Serializable]
public class PointScreen : MonoBehaviour {

	public TextMesh pointsText;

	public virtual void activatePointReview () {
		ScorerManager scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(ScorerManager));
		gameObject.SetActive(true);
		pointsText.text = scorerManager.GetPoints().ToString();
	}
}
