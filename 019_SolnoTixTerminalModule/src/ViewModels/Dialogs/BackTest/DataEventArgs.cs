/*
 * Generic event args carrying one payload, fixed at construction.
 */
using System;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
	public class DataEventArgs<TData> : EventArgs
	{
		public TData Data { get; }

		public DataEventArgs(TData data)
		{
			Data = data;
		}
	}
}
