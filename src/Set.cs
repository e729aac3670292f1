/// <summary>
/// Names item sets, including an Empty value alongside the five named sets.
/// </summary>
public enum Set { Speed, Work, Toy, Lucky, Magic, Empty }
