namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the tween is currently disabled when it receives an instruction to animate.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	};
}
