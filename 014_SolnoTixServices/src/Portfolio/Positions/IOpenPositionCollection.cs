/*
 * Query surface over open positions: lookup by order id, predicate filtering and counting, and
 * listing everything as an array.
 */
using System;

namespace SolnoTix.Services.Portfolio.Positions
{
	public interface IOpenPositionCollection
	{
		OpenPositionBase Find(int orderId);

		OpenPosition[] FindAll(Func<OpenPosition, bool> predicate);

		int Count(Func<OpenPosition, bool> predicate);

		OpenPosition[] ListAll();
	}
}
