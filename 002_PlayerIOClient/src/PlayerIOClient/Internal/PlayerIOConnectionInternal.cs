/*
 * Declares a delegate signature for building a Client, with GlobalSettings aliasing the channel's
 * PlayerInsightState.
 */
namespace PlayerIOClient.Internal
{
	using GlobalSettings = PlayerIOChannel.PlayerInsightState;

	internal delegate Client CreateClientDel(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, GlobalSettings playerInsightState);
}
