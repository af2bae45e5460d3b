/*
 * Fades the moon in while moving it to a fixed local point. _passTime makes a repeated Move after
 * Stop shorten both tweens by the time already spent, and the fade ends 20 seconds before the
 * move.
 */
using UnityEngine;

public class MoonMove : MonoBehaviour {

	
	private float _allTime = 65;
	private float _passTime = 0;
	private bool _isMoving = false;
	
	public void Start()
	{
		float alpha = 0;
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
	}
	
	public void Move()
	{
		_isMoving = true;
		LeanTween.moveLocal(gameObject, new Vector3(-93, -10, -51), Mathf.Max(_allTime - _passTime, 0));
		LeanTween.alpha(gameObject, 1, Mathf.Max(_allTime - _passTime - 20, 0), new object[] {"ease",LeanTweenType.easeInQuint});
	}

	public void Stop()
	{
		_isMoving = false;
		LeanTween.cancel(gameObject);
	}
	
	public void Update()
	{
		if (_isMoving)
			_passTime += Time.deltaTime;
	}
	
}
