/// <summary>
/// An enum of four directions; by declaration order Up is 0, Down 1, Left 2 and Right 3.
/// </summary>
public enum ScalerMoverDirectionEnum { Up, Down, Left, Right }
