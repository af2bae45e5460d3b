/*
 * Shows or hides the scene by moving its root on x: at x 0 it counts as shown, and at 1000 it is
 * hidden. While hidden, Restart picks a random side and tweens the bull and the man in from
 * opposite edges, with their x scale mirrored by side. ShowBackground instead parks both far off
 * so only the backdrop appears. Start must read the original scales before Restart flips them.
 * Show calls Restart before moving to x 0 because Restart only acts while the scene is hidden.
 */
using UnityEngine;

public class BackgroundMovie : MonoBehaviour , Movie {
	public float animationTime;
	public GameObject bull;
	public GameObject man;
	public GameObject movementLines;
	
	public GameObject background;
	
	private float side;
	private float bullXScale;
	private float manXScale;
	
	public void Start(){
		bullXScale = bull.transform.localScale.x;
		manXScale = man.transform.localScale.x;
		
		Restart();
	  Hide();
	}
	
	public void Show(){
		Restart();
		Vector3 position = transform.position;
		position.x = 0;
		transform.position = position;
	}
	
	public void ShowBackground(){
		if (!IsShown()){
			Vector3 bullPosition = bull.transform.localPosition;
			bullPosition.x = 10000;
			bull.transform.localPosition = bullPosition;
			Vector3 manPosition = man.transform.localPosition;
			manPosition.x = 10000;
			man.transform.localPosition = manPosition;
			Vector3 position = transform.position;
			position.x = 0;
			transform.position = position;
		}
	}
	

	public void Hide(){
		LeanTween.cancel(man);
		LeanTween.cancel(bull);

		Vector3 position = transform.position;
		position.x = 1000;
		transform.position = position;
	}

	public void Restart(){
		if (!IsShown()){
			// side is 1 or -1; with side 1 the bull tweens from local x 250 to 100 and the man
			// from -250 to -100.
			side = UnityEngine.Random.value <= 0.5f ? 1 : -1;
		
			LeanTween.cancel(man);
			LeanTween.cancel(bull);
		
			Vector3 bullScale = bull.transform.localScale;
			bullScale.x = -side * bullXScale;
			bull.transform.localScale = bullScale;
			bull.transform.localPosition = new Vector3(side * 250, -10,  -25 );
			LeanTween.moveLocal(bull, new Vector3(side * 100, -10, -25), animationTime);
		
			Vector3 manScale = man.transform.localScale;
			manScale.x = -side * manXScale;
			man.transform.localScale = manScale;
			man.transform.localPosition = new Vector3(side * -250, -20, 4 );		
			LeanTween.moveLocal(man, new Vector3(side * -100, -20, 4), animationTime);
	  }
	}

	private bool IsShown(){
		return transform.position.x == 0;
	}
}
