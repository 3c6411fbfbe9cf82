/*
 * The four directions, valued 0 Left, 1 Right, 2 Up, 3 Down.
 */
namespace EvraLix.FlipShow
{
	public enum Direction
	{
		Left,
		Right,
		Up,
		Down 
	}
}
