/*
 * Print options for color, margins, title font and margin units, with methods returning the
 * default font and default margins.
 */
using GALVENO.UI.ViewModels.Properties;
using System;
using System.Drawing.Printing;

namespace SolnoTix.UI.ViewModels.Properties
{
    public interface IPrintOptionsPropertyViewModel
    {
        Boolean IsColorPrint { get; set; }
        Margins Margins { get; set; }
        FontModel TitleFont { get; set; }
        MarginUnits MarginUnits { get; set; }

        FontModel GetDefaultFont();
        Margins GetDefaultMargins();
    }
}
