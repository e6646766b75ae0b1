/// <summary>
/// An enum of three values whose ints follow declaration order: Click 0, Down 1, Up 2.
/// </summary>
public enum clickType { Click, Down, Up }
