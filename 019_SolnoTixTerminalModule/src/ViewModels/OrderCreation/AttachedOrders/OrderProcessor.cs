/*
 * Nets a list of buy and sell entries first-in first-out and returns the remaining quantity with
 * its weighted average price. Process sorts the entries by OrderId. Compute then repeatedly
 * matches the oldest entry against the oldest entry of the opposite side until one side is gone,
 * shrinking or dropping quantities in place. PositionInfo carries each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using SolnoTix.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
	public class PositionInfo : IEquatable<PositionInfo>
	{
		public int OrderId { get; }
        /// <summary>
        /// Settable so that netting can shrink an entry in place.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal Price { get; }
		public bool IsBuy { get; }

		public PositionInfo(IBasicOrderDetails position)
		{
			OrderId = position.OrderId;
			Quantity = position.Amount;
			Price = position.TriggerPrice;
			IsBuy = position.IsBuy;
		}

		public PositionInfo()
		{
		}

		public PositionInfo(bool isBuy, decimal quantity, decimal price)
		{
			Quantity = quantity;
			Price = price;
			IsBuy = isBuy;
		}

		public PositionInfo(int orderId, bool isBuy, decimal quantity, decimal price)
		{
			OrderId = orderId;
			Quantity = quantity;
			Price = price;
			IsBuy = isBuy;
		}
	    public PositionInfo(PositionInfo value)
	    {
	        OrderId = value.OrderId;
	        IsBuy = value.IsBuy;
	        Quantity = value.Quantity;
	        Price = value.Price;
	    }
		/// <summary>
		/// Equality compares quantity, price and side only, ignoring OrderId, so List.Remove in
		/// OrderProcessor removes the first entry with equal values.
		/// </summary>
		public bool Equals(PositionInfo other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return Quantity == other.Quantity && Price == other.Price && IsBuy == other.IsBuy;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((PositionInfo)obj);
		}

		public override int GetHashCode()
		{
			return ((Quantity.GetHashCode()*397 ^ Price.GetHashCode())*397) ^ IsBuy.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("Id={0} Is Buy={1} Quantity={2} Price={3}", OrderId, IsBuy, Quantity, Price);
		}
	}

	public class OrderProcessor
	{
		private static readonly PositionInfo Empty = new PositionInfo();
		private List<PositionInfo> _positions;

		public PositionInfo Process(IEnumerable<PositionInfo> positions)
		{
			// The list is replaced on every call, so one instance can serve consecutive calls.
			_positions = positions.OrderBy(e => e.OrderId).ToList();
			return Compute();
		}

		private PositionInfo Compute()
		{
			// Example with buy 10 at 100 (id 1), sell 4 at 110 (id 2) and buy 5 at 105 (id 3): the
			// sell 4 is matched against the buy 10, leaving a buy of 6. No sells remain, so the
			// result is a buy of 11 at (600 + 525) / 11, about 102.27.
			while (NeedToProcess())
			{
				var first = GetToProceess();
				// first is the oldest entry on the side opposite the list's head. second is the
				// oldest entry on the head's side, which is the head itself.
				var second = GetToProceess(first);
				var diff = second.Quantity - first.Quantity;
				if (diff < 0)
				{
					_positions.Remove(second);
					first.Quantity = -diff;
				}
				else if (diff == 0)
				{
					_positions.Remove(second);
					_positions.Remove(first);
				}
				else
				{
					second.Quantity = diff;
					_positions.Remove(first);				
				}
			}

			// A fully offset list, or one whose quantities sum to zero, gives the shared Empty
			// entry: quantity 0, price 0, IsBuy false.
			if(_positions.IsEmpty())
			{
				return Empty;
			}

			var totalQuantity = _positions.Sum(e => e.Quantity);
			if (totalQuantity == 0)
			{
				return Empty;
			}

			var totalPrice = _positions.Sum(e => e.Quantity*e.Price);
			// Only one side remains, so the head's side is the result's side.
			return new PositionInfo(_positions.First().IsBuy, totalQuantity, totalPrice / totalQuantity);
		}

		private bool NeedToProcess()
		{			
			return _positions.Any(e => e.IsBuy) && _positions.Any(e => !e.IsBuy);			
		}

		private PositionInfo GetToProceess()
		{
			return GetFirstRevers(_positions.First().IsBuy);
		}

		private PositionInfo GetToProceess(PositionInfo position)
		{
			return GetFirstRevers(position.IsBuy);
		}

		private PositionInfo GetFirstRevers(bool isBuy)
		{
			return _positions.FirstOrDefault(e => e.IsBuy != isBuy);
		}
	}
}
