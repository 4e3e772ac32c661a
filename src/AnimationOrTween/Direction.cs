namespace AnimationOrTween
{
/// <summary>
/// Animation direction -- whether to animate the object forward, or in reverse.
/// </summary>

public enum Direction
{
	/// <summary>
	/// Forward and Reverse are 1 and -1, so the value can be used as a sign.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}
}
