public partial class Mission_5 {
  /// <summary>
  /// A row is an empty chord when none of its key fields, from 1 on, holds a note.
  /// </summary>
  private bool IsEmptyChord(string[] line) {
    for (int i = 1; i < line.Length; i++)
      if (0 != int.Parse(line[i]))
        return false;
    return true;
  }
}
