/// <summary>
/// Lists four states in order: Wait, FlashUp, Launch and FlashDown.
/// </summary>
[System.Serializable]
internal enum State {
	Wait = 0,
	FlashUp = 1,
	Launch = 2,
	FlashDown = 3,
}
