/*
 * Looks up AlgoInfo items by key or all at once, and raises an event when they change.
 */
using System;

namespace SolnoTix.Services.Info
{
	public interface IInfoProvider
	{
		bool IsNew { get; }
		AlgoInfo GetInfo(Guid key);
		AlgoInfo[] GetAll();
		event EventHandler<InfoEventArgs> Changed;
	}
}
