namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Integer is 0, the default value of this enum.
    /// </summary>
    public enum ParameterType
    {
        Integer,

        Double,

        Enumeration,

        BarsForward,

        /// <summary>
        /// Names the algorithm files use for a whole-number parameter; shown as Integer.
        /// </summary>
        Int = Integer,

        Int32 = Integer,

        Number = Integer,

        Numeric = Integer,

        Positive = Integer,

        PositiveInt = Integer,

        UInt = Integer,

        UnsignedInteger = Integer,

        Shift = Integer,

        Fibonacci = Integer,

        /// <summary>
        /// Names the algorithm files use for a fractional parameter; shown as Double.
        /// </summary>
        Decimal = Double,

        DoubleNumber = Double,

        FloatingPointNumber = Double,

        /// <summary>
        /// Names the algorithm files use for a choice among the values of an enum (a price series, an average type, yes/no ...); shown as Enumeration.
        /// </summary>
        Enum = Enumeration,

        EnumList = Enumeration,

        List = Enumeration,

        ListBox = Enumeration,

        ListValues = Enumeration,

        Choice = Enumeration,

        Combo = Enumeration,

        ComboBox = Enumeration,

        DropDown = Enumeration,

        DropDownList = Enumeration,

        DataSeries = Enumeration,

        DataSeriesType = Enumeration,

        MovingAverageType = Enumeration,

        SignalMethod = Enumeration,

        SignalMethodType = Enumeration,

        DayOfWeek = Enumeration,

        Boolean = Enumeration,

        YesNo = Enumeration,

        YesNoList = Enumeration,

        String = Enumeration,

        /// <summary>
        /// Short name of a bars-forward parameter.
        /// </summary>
        Bars = BarsForward
    }
}
