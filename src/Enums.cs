/// <summary>
/// Two control schemes a human player can use, and two sides.
/// </summary>
public enum ControlMethod { Arrows, Slider };
public enum PreferredSide { Left, Right };
