namespace AnimationOrTween
{
	/// <summary>
	/// What to do when the tween is disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	};
}
