/*
 * Builds Redirect trees that describe how one brand's settings folders move from the FenvaRex
 * layout to the ATPro layout. BrandMap gives each new brand name its old folder name,
 * CreateBrandRedirect turns one brand into a tree, and Redirect.Move walks that tree.
 */
namespace GALVENO.Services.Storage.Branding
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Atpro")]
    public static class AtproToFenvaRexConversion
    {
        /// <summary>
        /// From and To are the same, so the folder keeps its name and only its parent changes.
        /// Every tree shares these instances.
        /// </summary>
        private static readonly Redirect StudioRedirect = new Redirect("CydaFen", "CydaFen");
        private static readonly Redirect ChartServicesRedirect = new Redirect("SolnoTix.Charts.Services", "SolnoTix.Charts.Services");

        /// <summary>
        /// Keyed by new brand name, with old folder names as values. Entries such as Ally map to
        /// themselves, so their brand folder moves without being renamed.
        /// </summary>
        public static readonly Dictionary<string, string> BrandMap = new Dictionary<string, string>
        {
            { "AdvantageTrader", "ATPro" },
            { "AdvantageTraderCI", "ATProCI" },
            { "AdvantageTraderCI_Debug", "ATProCI_Debug" },
            { "AdvantageTraderZALVERO", "ATProZALVERO" },
            { "AdvantageTraderAlsaLia", "AlsaLiaTraderPro" },
            { "AdvantageTraderLanvafen", "LanvafenPro" },
            { "FOREX.com", "FOREX.com" },
            { "Ally", "Ally" },
        };

        /// <summary>
        /// Throws KeyNotFoundException when newName is not a BrandMap key. For Ally, both the old
        /// and the new name are Ally.
        /// </summary>
        public static Redirect CreateBrandRedirect(string newName)
        {
            return CreateBrandRedirect(BrandMap[newName], newName);
        }

        public static Redirect[] CreateApplicationsRedirects(string newName)
        {
            // Only "SolnoTix" is renamed, to the brand name; the other two folders keep their
            // names.
            return new[]
            {
                new Redirect("SolnoTix", newName),
                StudioRedirect,
                ChartServicesRedirect,
            };
        }

        internal static Redirect CreateBrandRedirect(string oldName, string newName)
        {
            // Builds a three-level tree. For "AdvantageTrader", FenvaRex\ATPro\SolnoTix under the
            // root moves to ATPro\AdvantageTrader\AdvantageTrader.
            return new Redirect(
                "FenvaRex",
                "ATPro",
                new Redirect(oldName, newName, CreateApplicationsRedirects(newName))
                );
        }
    }
}
