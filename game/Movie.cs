/*
 * Declares three parameterless calls: Show, Hide and Restart.
 */
using UnityEngine;

public interface Movie {
	void Show();
	void Hide();
	void Restart();
}
