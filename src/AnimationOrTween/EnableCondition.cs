/*
 * Whether to enable a disabled target before playing it, or do nothing.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
