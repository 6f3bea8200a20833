using SolnoTix.Services.Enums;

namespace SolnoTix.Services.TradingAdvisor
{
    /// <summary>
    /// A saved managed-account profile.
    /// </summary>
    public interface IProfile
    {
        /// <summary>
        ///     When new profile is created the ID is null until it is saved.
        /// </summary>
        int? Id { get; }

        int TradingAccountId { get; }
        string Name { get; }
        /// <summary>
        /// The kind of profile.
        /// </summary>
        ProfileType ProfileType { get; }
        /// <summary>
        /// Settable so that a different profile can be made the default.
        /// </summary>
        bool IsDefault { get; set; }
    }
}
