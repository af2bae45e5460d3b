using UnityEngine;

/// <summary>
/// A white flash: it rises over flashTime, calls the callback at its peak, then falls. A call while
/// a flash is running is let be.
/// </summary>
[System.Serializable]
public class FlashThing : MonoBehaviour {

	public float flashTime = 0.25f;

	private State state = State.Wait;
	private System.Action callback;
	private float life;

	public virtual void Start () {
		SetAlpha(0);
	}

	public virtual void Flash (System.Action _callback) {
		if (state != State.Wait)
			return;
		callback = _callback;
		life = 0;
		state = State.FlashUp;
	}

	public virtual void Update () {
		life += Time.deltaTime;
		if (state == State.FlashUp) {
			SetAlpha(life / flashTime);
			if (life >= flashTime)
				state = State.Launch;
		}
		else if (state == State.Launch) {
			callback();
			life = 0;
			state = State.FlashDown;
		}
		else if (state == State.FlashDown) {
			SetAlpha(1 - life / flashTime);
			if (life >= flashTime)
				state = State.Wait;
		}
	}

	private void SetAlpha (float alpha) {
		Color color = renderer.material.color;
		color.a = Mathf.Clamp01(alpha);
		renderer.material.color = color;
	}
}
