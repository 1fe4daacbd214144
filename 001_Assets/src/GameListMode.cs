// Which games the game list shows: those waiting on my turn, on the opponent's, or on an opponent to join.
public enum GameListMode
{
	MyTurn,
	TheirTurn,
	Pending
}
