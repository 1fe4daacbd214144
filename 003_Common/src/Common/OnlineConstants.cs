/*
 * Holds the server version as a shared string constant.
 */
namespace SharedGameData {
    public class ServerVersion
    {
        public const string version = "14";
    }
}
