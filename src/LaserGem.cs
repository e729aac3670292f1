/// <summary>
/// Names four gem positions: first, central, left and right.
/// </summary>
public enum LaserGem { First, Central, Left, Right }
