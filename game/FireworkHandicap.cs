using UnityEngine;

/// <summary>
/// Declares no fields or methods.
/// </summary>
[System.Serializable]
public class FireworkHandicap : MonoBehaviour {
//this class just for handicap definition
}
