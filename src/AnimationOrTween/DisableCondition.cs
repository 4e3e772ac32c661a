namespace AnimationOrTween
{
/// <summary>
/// Conditions under which the tween will be disabled.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Signs match Direction, so a condition compares directly against a play direction.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
