/*
 * Exposes the print options view model as a read-only property.
 */
using SolnoTix.UI.ViewModels.Properties;

namespace SolnoTix.UI.Business.PropertyRegistry
{
    public interface IUIPropertyViewModel
    {
        PrintOptionsPropertyViewModel PrintOptions { get; }
    }
}
