namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the tween is already playing and it gets an instruction to play in the same direction it's already playing.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	};
}
