/*
 * A single price tick: the date and time it occurred and its decimal price.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System;

	using System.Runtime.Serialization;

	[DataContract]
	public class PriceTickDTO
	{
		[DataMember]
		public DateTime TickDate { get; set; }

		[DataMember]
		public decimal Price { get; set; }
	}
}
