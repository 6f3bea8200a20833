using System;

namespace SolnoTix.Charts.Services.Enums
{
    /// <summary>
    /// Индекс перечисленного типа. Используется для сортировки
    /// </summary>
    public sealed class IndexAttribute : Attribute
    {
        /// <summary>
        /// Sort position read back through PeriodType.GetIndex.
        /// </summary>
        public IndexAttribute(Int32 value)
        {
            Value = value;
        }

        public Int32 Value { get; set; }

    }
}
