namespace GoogleAnalytics.Services.Enums
{
    /// <summary>
    /// Event categories.
    /// </summary>
    public enum EventCategories
    {
        /// <summary>
        /// System category.
        /// </summary>
        System,
        /// <summary>
        /// User action category.
        /// </summary>
        UserAction,
        /// <summary>
        /// Trading category.
        /// </summary>
        Trading
    }
}
