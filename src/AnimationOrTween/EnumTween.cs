namespace AnimationOrTween
{
	/// <summary>
	/// Used by DisplayOrDestroyTween to determine if it should disable the object it's switching, based on whether the tween finished forward or in reverse.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These share -1 and 1 with Direction.Reverse and Direction.Forward, so the two enums line
		/// up by numeric value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Used by Trigger tweens to determine what action should the tween perform when a trigger condition is met.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are explicit, so new triggers go at the end to keep existing numbers unchanged.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}

	/// <summary>
	/// Used by Trigger tweens to determine whether the tween can continue playing or not depending on if the object is disabled or not.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Used by Toggle tweens and DisplayOrDestroy tween to determine whether they should animate it from current value towards the end value, or if it should just flip to it instantly.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
