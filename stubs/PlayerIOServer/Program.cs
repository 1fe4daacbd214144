// Stand-in for the Player.IO backend: the command-line start of the local server.
namespace PlayerIOServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
		}
	}
}
