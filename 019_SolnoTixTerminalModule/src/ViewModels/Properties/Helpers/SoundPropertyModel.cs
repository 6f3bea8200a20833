using SolnoTix.UI.Business.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    /// <summary>
    /// Holds the models for all available sounds
    /// </summary>
    public class SoundPropertyModel : SettingsBase
    {
        /// <summary>
        /// Gets or sets the sound name for the login
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the alerts
        /// </summary>
        public string Alert { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the errors
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the reconnection notification
        /// </summary>
        public string Reconnection { get; set; }

        /// <summary>
        /// Gets or sets the sound name for the disconnection notification
        /// </summary>
        public string Disconnection { get; set; }

        /// <summary>
        /// Gets or sets the sound name when the user opens a position
        /// </summary>
        public string PositionOpen { get; set; }

        /// <summary>
        /// Gets or sets the sound name when the user closes a position
        /// </summary>
        public string PositionClose { get; set; }

        /// <summary>
        /// Gets or sets the sound settings entry stop buy orders
        /// </summary>
        public OrderSoundModel EntryStopBuyOrder { get; set; }

        /// <summary>
        /// Gets or sets the sound settings entry stop sell orders
        /// </summary>
        public OrderSoundModel EntryStopSellOrder { get; set; }

        /// <summary>
        /// Gets or sets the sound settings for entry limit buy orders
        /// </summary>
        public OrderSoundModel EntryLimitBuyOrder { get; set; }

        /// <summary>
        /// Gets or sets the sound settings for entry limit sell orders
        /// </summary>
        public OrderSoundModel EntryLimitSellOrder { get; set; }

        /// <summary>
        /// Gets or sets the sound settings for stop orders
        /// </summary>
        public OrderSoundModel StopOrder { get; set; }

        /// <summary>
        /// Gets or sets the sound settings for limit orders
        /// </summary>
        public OrderSoundModel LimitOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether sound is enabled
        /// </summary>
        public bool IsSoundEnabled { get; set; }

        /// <summary>
        /// Create the models for sounds
        /// </summary>
        public SoundPropertyModel()
        {
            // The four entry order models are registered as children through AddChild. StopOrder
            // and LimitOrder are created without it, so whatever the base class does for child
            // settings does not reach those two.
            EntryStopBuyOrder = CreateSoundModel();
            EntryStopSellOrder = CreateSoundModel();
            EntryLimitBuyOrder = CreateSoundModel();
            EntryLimitSellOrder = CreateSoundModel();
            StopOrder = new OrderSoundModel();
            LimitOrder = new OrderSoundModel();
        }

        /// <summary>
        /// Sets the default state of the class.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();
            IsSoundEnabled = true;

            // Login, Reconnection and PositionClose get no default sound, and they stay null after
            // a reset.
            Disconnection = @"Sounds\connection_lost.wav";
            Alert = @"Sounds\ringout.wav";
            Error = @"Sounds\error.wav";

            PositionOpen = @"Sounds\position_created.wav";

            // These lines set only Place on the stop and limit models. Their other sounds are not
            // reset here, and the entry order models are reset only through their own
            // SetDefaultState.
            StopOrder.Place = @"Sounds\stop_created.wav";

            LimitOrder.Place = @"Sounds\limit_created.wav";
        }

        /// <summary>
        /// This builds an order sound model and registers it as a child of this settings object
        /// before returning it.
        /// </summary>
        private OrderSoundModel CreateSoundModel()
        {
            var model = new OrderSoundModel();
            AddChild(model);

            return model;
        }
    }
}
