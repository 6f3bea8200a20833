/*
 * Backs the sound service's on/off switch with the global Sounds setting in the property registry,
 * so reading or setting IsSoundOn reads or writes that setting directly instead of keeping
 * separate state.
 */
namespace SolnoTix.TerminalModule.Business.Sound
{
	using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
	using IxneDor.Logging;
	using SolnoTix.UI.Business.Sound;

	public class TerminalSoundService : SoundService
	{
		private readonly IPropertyRegistry _propertyRegistry;

		public override bool IsSoundOn
		{
			get { return _propertyRegistry.Properties.GlobalSettings.Sounds.IsSoundEnabled; }
			set { _propertyRegistry.Properties.GlobalSettings.Sounds.IsSoundEnabled = value; }
		}

		public TerminalSoundService(ILogger logger, IPropertyRegistry propertyRegistry, ISoundPlayer player)
			: base(logger, player)
		{
			_propertyRegistry = propertyRegistry;
		}
	}
}
