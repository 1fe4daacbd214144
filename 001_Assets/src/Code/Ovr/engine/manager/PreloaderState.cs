/// <summary>
/// Stages a preloader moves through, from startup until loading is done.
/// </summary>
public enum PreloaderState
{
	Startup,
	Loading,
	Waiting,
	Done
}
