namespace AnimationOrTween
{
	/// <summary>
	/// Direction to animate in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so a direction can multiply playback: -1 reverse, 0 toggle, 1 forward.
		/// </summary>
		Reverse = -1, // Animate in reverse playback
		Toggle,	// Animation will alternate between forward and reverse playback
		Forward,// Animate in forward playback
	}

	/// <summary>
	/// Whether to allow disabling elements.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1 and 1 signs as Direction, so a condition can be compared with the
		/// played direction.
		/// </summary>
		DisableAfterReverse = -1, // If the animation is played in reverse disable
		DoNotDisable,			// Regardless of whether the animation is played in reverse or not, the animated object will not disable
		DisableAfterForward,	// If the animation is played forward, disable
	}

	/// <summary>
	/// Condition used in the OnEnable()
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,	// No extra action OnEnable()
		EnableThenPlay,	// Enable and play forward
		IgnoreDisabledState,	// Like EnableThenPlay but ignores disabledState
	}

	/// <summary>
	/// The event that will trigger the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// OnHoverTrue through OnPressFalse fire for just one state of hover or press, whereas
		/// OnHover and OnPress fire for both.
		/// </summary>
		OnClick,		// Play the animation when pressed, play it in the opposite direction when unpressed
		OnHover,		// Play the animation on mouse-hover events
		OnPress,		// Play the animation on mouse-down events
		OnHoverTrue,	// Event-specific values
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,		// Play the animation when the collider gets activated
		OnActivateTrue,	// Play the animation when the value is true
		OnActivateFalse,// Play the animation when the value is false
		OnDoubleClick,	// Play the tween when double-clicked
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
