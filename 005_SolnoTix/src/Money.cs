/*
 * Holds an amount with its currency. Value is mutable so totals can be built in place, as
 * AmalgamatePositions does. TruncatedValue passes Value and Currency.Precision (default 2) to
 * DecimalHelper.TruncateDecimals. ToString prints Value then IsoCode, which may be null because
 * only one constructor sets it.
 */
using IxneDor.Helpers;

namespace SolnoTix
{
	public class Currency
	{
		public int Id { get; }

		public string IsoCode { get; set; }

		// Precision indicates the number of decimal places to use for currency values
		public int Precision { get; }

		public Currency(int id, int precision = 2)
		{
			Id = id;
			Precision = precision;
		}

		public Currency(int id, string isoCode, int precision = 2)
		{
			Id = id;
			IsoCode = isoCode;
			Precision = precision;
		}
	}

    public class Money
	{
        public decimal TruncatedValue => DecimalHelper.TruncateDecimals(Value, Currency.Precision);

		public decimal Value { get; set; }

		public Currency Currency { get; }

		public Money(decimal value, Currency currency)
		{
			Value    = value;
			Currency = currency;
		}

        public override string ToString() => string.Format("{0} {1}", Value, Currency.IsoCode);
    }
}
