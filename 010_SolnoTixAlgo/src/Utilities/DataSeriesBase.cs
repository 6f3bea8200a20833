using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
	/// <summary>
	/// Series of values
	/// </summary>
	public abstract class DataSeriesBase<T> : IDataSeriesBase, IEnumerable<SeriesItem<T>>
	{
		#region Properties

		/// <summary>
		/// Gets value of series by index
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>Value</returns>
		public T this[int index]
		{
			get
			{
				// For negative indexes return negative values (tail data)
				if (index < 0)
				{
					// Index -1 maps to slot 0 of the tail list, -2 to slot 1, and so on.
					int i = Math.Abs(index) - 1;
					// Reads past either end return DefaultValue instead of throwing.
					if (NegativeValues.Count <= i) return DefaultValue;
					return NegativeValues[i];
				}

				// Return value from the array
				if (Values.Count <= index) return DefaultValue;
				return Values[index];
			}
			set
			{
				// For negative indexes, set tail data
				if (index < 0)
				{
					int i = Math.Abs(index) - 1;

					// Writing beyond the tail pads the gap with DefaultValue; writing -3 to an
					// empty tail gives three slots.
					if (NegativeValues.Count <= i)
						NegativeValues.AddRange(Enumerable.Repeat(DefaultValue, i + 1 - NegativeValues.Count));
					NegativeValues[i] = value;

					return;
				}

				// Set value for the array
				if (Values.Count <= index) 
					Values.AddRange(Enumerable.Repeat(DefaultValue, index + 1 - Values.Count));
				Values[index] = value;
			}
		}

		/// <summary>
		/// Gets number of items in the series
		/// </summary>
		public int Count { get { return Values.Count + NegativeValues.Count; } }

		/// <summary>
		/// Values
		/// </summary>
		protected readonly List<T> Values;

		/// <summary>
		/// Negative (alternate) values
		/// </summary>
		protected readonly List<T> NegativeValues = new List<T>();

		/// <summary>
		/// Default value for this type
		/// </summary>
		protected readonly T DefaultValue;

		#endregion

		/// <summary>
		/// Creates a series
		/// </summary>
		/// <param name="values">Values for this series</param>
		/// <param name="defaultValue">Default value for series type</param>
		protected DataSeriesBase(IList<T> values, T defaultValue)
		{
			// Copies the caller's list so later writes do not touch it.
			this.Values = new List<T>(values);
			this.DefaultValue = defaultValue;
		}

		/// <summary>
		/// Creates a series
		/// </summary>
		/// <param name="initialSize">Initial size for the series</param>
		/// <param name="defaultValue">Default value for series type</param>
		protected DataSeriesBase(int initialSize, T defaultValue)
		{
			// The list is filled to initialSize, so Count starts at initialSize, not zero.
			this.Values = new List<T>(initialSize);
			this.Values.Fill(defaultValue, initialSize);
			this.DefaultValue = defaultValue;
		}

		/// <summary>
		/// Shifts values in +/- range
		/// </summary>
		/// <param name="newItemCount">Number of new items inserted at the beginning</param>
		/// <param name="totalItemCount">Total number of items in the basic series</param>
		public void ShiftItems(int newItemCount, int totalItemCount)
		{
			// Insert in the normal array
			if (newItemCount == 1) Values.Insert(0, DefaultValue);
			else Values.InsertRange(0, Enumerable.Repeat(DefaultValue, newItemCount));

			// Pull items from negative (tail) array
			for (int i = 0; i < newItemCount; i++)
				Values[newItemCount - i - 1] = NegativeValues.Count > i ? NegativeValues[i] : DefaultValue;

			// Move items in the negative (tail) array
			for (int i = 0; i < NegativeValues.Count; i++)
				NegativeValues[i] = (i + newItemCount) < NegativeValues.Count ? NegativeValues[i + newItemCount] : DefaultValue;
		}

		/// <summary>
		/// Clears series contents
		/// </summary>
		public void Clear()
		{
			Values.Clear();
			NegativeValues.Clear();
		}

		public IEnumerator<SeriesItem<T>> GetEnumerator()
		{
			// Yields the oldest tail value first (most negative index), then indexes 0 upward, so
			// enumeration runs in chronological order.
			return NegativeValues.Select((value, index) => new SeriesItem<T> { Index = -(index + 1), Data = value })
				.Reverse()
				.Concat(Values.Select((value, index) => new SeriesItem<T> { Index = index, Data = value }))
				.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
