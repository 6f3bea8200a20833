namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for the balloon for the current rate line.
    /// </summary>
    public interface ICurrentRateBalloonTemplate : IBalloonTemplateEx
    {
        /// <summary>
        /// Gets a value indicating whether the next bar timer is visible or not.
        /// </summary>
        bool NextBarTimerVisiblity
        {
            // Writable so the next bar timer can be turned on and off without a new template.
            get;
            set;
        }
    }
}
