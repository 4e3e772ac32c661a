namespace AnimationOrTween
{
/// <summary>
/// Event listener trigger condition.
/// </summary>

public enum Trigger
{
	/// <summary>
	/// Paired True/False entries fire only on that state of the event.
	/// </summary>
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse,
}
}
