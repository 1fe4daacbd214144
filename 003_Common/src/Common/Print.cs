using System;

namespace SharedGameData
{
    /// <summary>Log output of the shared code, which runs both in the game and on the server: written to the console.</summary>
    public static class Print
    {
        public static void Log(string message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(string message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(string message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }
}
