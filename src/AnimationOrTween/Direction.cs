/*
 * Signed direction values: -1 for Reverse, 0 for Toggle, 1 for Forward.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
