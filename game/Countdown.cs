/*
 * Shows a bouncing number that counts down once per second, then sets isEnd and hides its object;
 * Stop cancels it and resets the number.
 */
using UnityEngine;

[System.Serializable]
public class Countdown : MonoBehaviour 
{
	public int counter = 3;
	public bool isEnd = false;
	private int startCounter;
	
	public virtual void  Start()
	{
		// Saved so Stop can restore the starting count, so Stop must come after Start.
		startCounter = counter;
		TextMesh textMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
		textMesh.fontSize = -1;
	}

	public virtual void StartCountdown()
	{
		Debug.Log("COUNTDOWN STARTED");
		LeanTween.value(this.gameObject , SetFontSize ,-1f ,150f, 1f, new object[]{"ease" , LeanTweenType.easeOutBounce});
		// StartCountdown leaves the text as it is; the first change of number comes from Boing a
		// second later.
		Invoke("Boing" , 1f);
	}

	public virtual void SetFontSize(float _size)
	{
		TextMesh textMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
		textMesh.fontSize =(int) _size;
	}

	public virtual  void  Boing()
	{
		counter --;
		TextMesh textMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
		textMesh.text = counter.ToString();
		LeanTween.value(this.gameObject , SetFontSize ,-1f ,150f, 1f, new object[]{"ease" , LeanTweenType.easeOutBounce});
		// With counter 3, Boing shows 2 then 1, and EndBoing follows one second after the 1
		// appears.
		if(counter > 1)Invoke("Boing" , 1f);
		else Invoke("EndBoing" , 1f);
	}

	public virtual void  EndBoing()
	{
		isEnd = true;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Cancels the pending steps and sets the counter and its text back to the start.
	/// </summary>
	public virtual void Stop()
	{
		CancelInvoke();
		LeanTween.cancel(this.gameObject);
		counter = startCounter;
		TextMesh textMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
		textMesh.text = counter.ToString();
		textMesh.fontSize = -1;
	}
}
