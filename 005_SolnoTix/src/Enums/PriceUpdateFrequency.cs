/*
 * Members are implicitly numbered, from RealTime at 0 up to FiveSeconds at 10.
 */
namespace SolnoTix.Enums
{
	public enum PriceUpdateFrequency
	{
		RealTime,
		OneTenthSecond,
		OneFifthSecond,
		OneThirdSecond,
		HalfSecond,
		OneSecond,
		OneAndAHalfSecond,
		TwoSeconds,
		ThreeSeconds,
		FourSeconds,
		FiveSeconds
	}
}
