using System;

namespace GALVENO.UI.Commands
{
	/// <summary>
	/// Marks a member that the check of access from the UI thread (Dispatcher.CheckAccess) leaves out.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class NonCheckAccessAttribute : Attribute
	{
	}
}
