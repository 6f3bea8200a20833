namespace IxneDor.Helpers
{
    /// <summary>
    /// An enum value with the label shown for it.
    /// </summary>
    public class EnumMemberInfo
    {
        /// <summary>
        /// The label.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The enum value.
        /// </summary>
        public object Value { get; set; }
    }
}
