/*
 * Dockable panel that wraps another view model as its Content, with a preferred size and a title.
 * The title comes from the content itself when it implements ITitledViewModel, otherwise from a
 * localization key built from titleKey.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using Prism.Events;
using System.Windows.Data;

namespace GALVENO.UI.ViewModels.Panels
{
    public class ContentDockableViewModel : DockableViewModel
    {
        public const double DefaultWidth = 700.0;
        public const double DefaultHeight = 500.0;

        public override double Width { get; }
        public override double Height { get; }
        protected override string TitleResourceKey { get; }

        public IViewModelBase Content { get; }

        //--------------------------------------------------------------------------------------------------
        public override Binding GetTitleBinding()
        //--------------------------------------------------------------------------------------------------
        {
            // The path "Content.Title" is resolved against this wrapper, so the title follows the
            // content's Title property.
            if (!(Content is ITitledViewModel))
                return base.GetTitleBinding();

            return CreateBinding("Content.Title");
        }

        //--------------------------------------------------------------------------------------------------
        public ContentDockableViewModel(
            IViewModelBase modelBase, 
            ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator, 
            string titleKey = null, 
            double width = DefaultWidth, 
            double height = DefaultHeight)
            //--------------------------------------------------------------------------------------------------
            : base(localizationRegistry, eventAggregator)
        {
            // A null titleKey gives the key "Resources." alone. The base title binding reads this
            // property only when it is requested, so it sees the value set here.
            TitleResourceKey = "Resources."+titleKey;
            Content = modelBase;
            // Replaces the id the base constructor built from this wrapper's type with one built
            // from the content's type; null content gives "paneNull".
            AutomationId = GetAutomationId(Content?.GetType());
            if (Content != null)
                AddModel(Content);
            Width = double.IsNaN(width) ? DefaultWidth : width;
            Height = double.IsNaN(height) ? DefaultHeight : height;
        }
    }
}
