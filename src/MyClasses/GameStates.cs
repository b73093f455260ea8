namespace MyClasses
{
	/// <summary>
	/// The type of MyClass.gameStates; nothing in this part calls into it.
	/// </summary>
	public class GameStates
	{
	}
}
