/*
 * Formats data like the base DataFormatter but leaves every DateTime as given, since
 * ConvertToLocalTime returns its argument unchanged.
 */
using System;
using GALVENO.Services.Localization;
using SolnoTix;

namespace CydaFen.DeveloperModule.Business.Formatting
{
    internal class StudioDataFormatter : DataFormatter
    {
        public override DateTime ConvertToLocalTime(DateTime date) => date;
        public StudioDataFormatter(ILocalizationService localizationService) : base(localizationService)
        {
        }
    }
}
