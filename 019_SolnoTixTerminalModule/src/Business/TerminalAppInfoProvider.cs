/*
 * Supplies the branded application key taken from the current CiApplication.
 */
using GALVENO.UI.Core;
using SolnoTix.UI.Core;

namespace SolnoTix.TerminalModule.Business
{
    internal class TerminalAppInfoProvider : BrandedAppInfoProvider
    {        
        public override string ApplicationKey
        {
            get { return CiApplication.CiCurrent.ApplicationKey; }
        }
    }
}
