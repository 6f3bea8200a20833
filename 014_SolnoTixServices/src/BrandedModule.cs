/*
 * Registers the brand-specific services when the module is initialized: the watchlist service, the
 * forgotten-password link builder and the one-click order disclaimer localization.
 */
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using SolnoTix.Services.Info;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using LightInject;
using Prism.Modularity;

namespace SolnoTix.Services
{
    public class BrandedModule : IModule
	{
		private readonly IContainer _container;

		public BrandedModule(IContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			_container.RegisterRunnableService<WatchlistService, IWatchlistService>();

			_container.Register<IForgottenPasswordLinkBuilder, ForgottenPasswordLinkBuilder>();

			// The lambda resolves ILocalizationRegistry each time this service is built.
			_container.Register<IOneClickOrderDisclaimerLocalization>(f => new OneClickOrderDisclaimerLocalization(f.GetInstance<ILocalizationRegistry>()));
        }
	}
}
