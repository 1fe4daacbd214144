// Which chat the chat screen shows: the game's or the tournament's.
public enum ChatMode
{
	Game,
	Tournament
}
