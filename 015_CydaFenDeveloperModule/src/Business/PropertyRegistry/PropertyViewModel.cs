/*
 * Gathers the application's settings sections (text editor, chart, data inspection, print options
 * and global settings) into one view model that the studio property registry loads and saves. Each
 * section is created in the constructor. The injected services go only to the print options and
 * data inspection sections.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels;
using CydaFen.DeveloperModule.ViewModels.Properties;
using SolnoTix;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI;
using SolnoTix.UI.Business.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;
using Prism.Mvvm;

namespace CydaFen.DeveloperModule.Business.PropertyRegistry
{
    /// <summary>
    /// Represents a view model that provides access to the application properties and settings.
    /// </summary>
    public class PropertyViewModel : ViewModelBase, ICommonPropertyViewModel, IUIPropertyViewModel
    {
        public virtual TextEditorPropertyViewModel TextEditorProperties { get; private set; }

        /// <summary>
        /// ChartProperties is exposed through the chart registry interface, but it is not among the
        /// sections the studio registry saves or loads.
        /// </summary>
        public ChartPropertyViewModel ChartProperties { get; private set; }

        public DataInspectionPropertyViewModel DataInspection { get; private set; }

        public PrintOptionsPropertyViewModel PrintOptions { get; }

        public GlobalSettingsPropertyViewModel GlobalSettings { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyViewModel"/> class.
        /// </summary>
        public PropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
        {
           
            PrintOptions = new PrintOptionsPropertyViewModel(interactionService);
            ChartProperties = new ChartPropertyViewModel();
            TextEditorProperties = new TextEditorPropertyViewModel();
            DataInspection = new DataInspectionPropertyViewModel(interactionService, gridSettingService, eventAggregator);
            GlobalSettings = new GlobalSettingsPropertyViewModel();
        }

        /// <summary>
        /// These are fixed values: MaxBarsCount is always 0 and PriceUpdateFrequency is always the
        /// enum's default, whatever the sections hold.
        /// </summary>
        public int MaxBarsCount => 0;

        public SolnoTix.Enums.PriceUpdateFrequency PriceUpdateFrequency => default(SolnoTix.Enums.PriceUpdateFrequency);
    }
}
