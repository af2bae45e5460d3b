/*
 * Keeps at most one Movie on screen, tracked in activeMovie. Each Show method hides the current
 * movie before showing another. ShowResult plays the result movie, then after its animationTime
 * swaps to a random background scene.
 */
using UnityEngine;
public class BackgroundManager : MonoBehaviour {

	public BackgroundMovie[] movies;
	public ResultMovie resultMovie;
	public Movie activeMovie;
	
	public void Start(){
		ShowBackground();		
		resultMovie.Hide();
	}
	
	public void ShowResult(bool isOk)
	{
		HideActiveScene();

		// Invoke looks the method up by its name string, so renaming ShowRandomScene would quietly
		// stop the switch back to a background.
		Invoke("ShowRandomScene", resultMovie.animationTime);
		activeMovie = resultMovie;
		resultMovie.ShowResult(isOk);
	}
	
	public void ShowBackground()
	{
		int index;
		index = UnityEngine.Random.Range(0, movies.Length);
		
		HideActiveScene();
		movies[index].ShowBackground();
		activeMovie = movies[index];
	}
	
	public void ShowRandomScene()
	{
		int index;
		index = UnityEngine.Random.Range(0, movies.Length);
		
		HideActiveScene();
		movies[index].Show();
		activeMovie = movies[index];
	}
	
	private void HideActiveScene(){
    if(IsAnyActive())
    {
      activeMovie.Hide();
      activeMovie = null;
    }
	}
	
	public bool IsAnyActive()
	{
		return null != activeMovie;
	}
}
