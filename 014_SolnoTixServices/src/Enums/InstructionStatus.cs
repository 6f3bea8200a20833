/*
 * Undefined is -1, so the zero default matches no named member.
 */
namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Instruction status
	/// </summary>
	public enum InstructionStatus
	{
		Undefined = -1,
		Accepted = 1,
		RedCard = 2,
		YellowCard = 3,
		Error = 4,
		Pending = 5
	}
}
