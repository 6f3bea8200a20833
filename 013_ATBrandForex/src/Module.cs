/*
 * Registers the forex brand's services in the LightInject container when Prism initializes the
 * module: a runnable watchlist service, a forgotten-password link builder, a localization registry
 * and a one-click order disclaimer localization built from that registry.
 */
using IxneDor.Interfaces;
using GALVENO.Services;
using SolnoTix.Services.Info;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using AT.Brand.Forex.Localization;
using AT.Brand.Forex.Services;
using LightInject;
using Prism.Modularity;

namespace AT.Brand.Forex
{
    public class Module : IModule
    {
        private readonly IContainer _container;

        public Module(IContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterRunnableService<ForexWatchlistService, IWatchlistService>();
            _container.Register<IForgottenPasswordLinkBuilder, ForexForgottenPasswordLinkBuilder>();

            // PerContainerLifetime keeps one registry per container, so the factory on the next
            // line hands each disclaimer localization that same instance.
            _container.Register<IForexLocalizationRegistry, ForexLocalizationRegistry>(new PerContainerLifetime());
            _container.Register<IOneClickOrderDisclaimerLocalization>(f => new OneClickOrderDisclaimerLocalization(
                                                                               f.GetInstance<IForexLocalizationRegistry>()));
        }
    }
}
