namespace AnimationOrTween
{
	/// <summary>
	/// Standardized triggers used by Tween Effects.
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from 0, so adding a member mid-list shifts every value after it.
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

	/// <summary>
	/// Direction that the animation should play in.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Follows Reverse, so Toggle is 0 and Forward is 1.
		/// </summary>
		Toggle,
		Forward,
	}

	/// <summary>
	/// What to do with the game object once the animation finishes.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		/// <summary>
		/// DoNotDisable is 0, and DisableAfterForward is 1.
		/// </summary>
		DoNotDisable,
		DisableAfterForward,
	}

	/// <summary>
	/// What to do if the tweened object is disabled.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
