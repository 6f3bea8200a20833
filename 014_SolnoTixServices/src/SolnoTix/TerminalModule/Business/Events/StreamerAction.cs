/*
 * Two streamer actions, Disconect and Reconect; Disconect is the default value.
 */
namespace SolnoTix.TerminalModule.Business.Events
{
	public enum StreamerAction
	{
		Disconect,
		Reconect
	}
}
