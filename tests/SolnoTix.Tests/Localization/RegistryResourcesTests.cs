using System;
using System.Collections.Generic;
using GALVENO.Services.Localization;
using IxneDor.Localization;
using Prism.Events;
using SolnoTix.TerminalModule.Business.Localization;
using Xunit;

namespace SolnoTix.Tests.Localization
{
    /// <summary>
    /// The texts bound as "Resources.&lt;key&gt;" on a registry put into the application resources.
    /// </summary>
    public class RegistryResourcesTests
    {
        [Fact]
        public void ResourcesGiveTheTextOfTheKeyAndAreAnnouncedOnALanguageChange()
        {
            var events = new EventAggregator();
            var languages = new ChosenLanguage();
            var registry = new TerminalLocalizationRegistry(events, languages);
            var changed = new List<string>();
            registry.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal("Getting started", ((dynamic)registry.Resources).GS_Title);

            // The terminal ships English only: the German texts fall back to it.
            languages.CurrentLanguage = new LanguageInfo(Language.German);
            events.GetEvent<LocalizationChangedEvent>().Publish(EventArgs.Empty);

            Assert.Equal(new[] { "Resources" }, changed);
            Assert.Equal("Getting started", ((dynamic)registry.Resources).GS_Title);
        }

        /// <summary>
        /// The user's language, English at first.
        /// </summary>
        private sealed class ChosenLanguage : ILocalizationService
        {
            public LanguageInfo[] Languages => new[] { this.CurrentLanguage };

            public LanguageInfo CurrentLanguage { get; set; } = new LanguageInfo(Language.English);

            public void ChangeCurrentLanguage(LanguageInfo language) => throw new NotSupportedException();
        }
    }
}
