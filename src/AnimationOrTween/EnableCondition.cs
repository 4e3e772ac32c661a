namespace AnimationOrTween
{
/// <summary>
/// Condition under which the tween will be enabled.
/// </summary>

public enum EnableCondition
{
	/// <summary>
	/// DoNothing is 0, the default for an unset field.
	/// </summary>
	DoNothing = 0,
	EnableThenPlay = 1,
}
}
