using SolnoTix.UI.Business.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    /// <summary>
    /// Establishes the sound settings for places, remove and changed order
    /// </summary>
    public class OrderSoundModel : SettingsBase
    {
        /// <summary>
        /// Gets or sets the sound name for the place order
        /// </summary>
        public string Place { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the remove order
        /// </summary>       
        public string Remove { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the change order
        /// </summary>
        public string Change { get; set; }

        /// <summary>
        /// Sets the default state of the class.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();

            // Only Place gets a default sound. Remove and Change stay null, which presumably means
            // no sound for those actions.
            Place = @"Sounds\order_created.wav";
        }
    }
}
