/*
 * Underlying asset class of a market. The Description text is the display group: Equity,
 * EquityCommonStock and EquityADS all show as "Equities". None, Binary, FXHedge, Options and
 * Futures carry no Description.
 */
using System;
using System.ComponentModel;

namespace SolnoTix.Enums
{
	public enum MarketUnderlyingType
	{
		None = 0,
		[Description("Equities")]
		Equity = 1,
		[Description("Indices")]
		Index = 2,
		[Description("Bonds")]
		Bond = 3,
		[Description("FX")]
		FX = 4,
		[Description("Commodities")]
		Commodity = 5,
		[Description("Intereset Rates")]
		InterestRate = 6,
		[Description("Metals")]
		Metals = 7,
		[Description("Equities")]
		EquityCommonStock = 8,
		[Description("Equities")]
		EquityADS = 9,
		Binary = 10,
		[Description("Sectors")]
		Sectors = 11,
		FXHedge = 12,
        [Description("Crypto")]
        Crypto = 13,
        Options = 14,
        Futures = 15
    }
}
