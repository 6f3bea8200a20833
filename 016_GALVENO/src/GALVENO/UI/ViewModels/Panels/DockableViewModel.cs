/*
 * Base view model for panels held by the docking layout. It carries the panel's id and view type,
 * an activation flag toggled by OnActivate and OnDeactivate, a preferred size, an automation id
 * taken from the runtime type, and a title binding. The binding delegate is fixed in the
 * constructor. It is either the one passed in or a default that binds the TitleResourceKey path
 * against the application's "Localization" resource.
 */
namespace GALVENO.UI.ViewModels.Panels
{
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.Core;
    using Prism.Events;
    using System;
    using System.Windows.Data;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Helpers;

    public class DockableViewModel : ViewModelBase, IDockableViewModel
    {
        private readonly Func<Binding> _getTitleBinding;
        private bool _isActive;

        public Guid Id { get; set; }

        public string AutomationId { get; protected set; }

        public ViewType ViewType { get; set; }
        /// <summary>
        /// ViewFactoryBase.CreateView calls this after building the control, replacing the random
        /// Id assigned in the constructor with the stored panel id.
        /// </summary>
        public override void SetViewInfo(ViewType viewType, Guid id)
        {
            Id = id;
            ViewType = viewType;
            base.SetViewInfo(viewType, id);
        }

        /// <summary>
        /// Returns NaN here; ContentDockableViewModel overrides Width and Height and turns a NaN
        /// argument into its defaults.
        /// </summary>
        public virtual double Width
        {
            get { return double.NaN; }
        }

        public virtual double Height
        {
            get { return double.NaN; }
        }

        protected virtual string TitleResourceKey
        {
            get { return "Title"; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { Set(ref _isActive, value); }
        }

        public virtual bool CanClearContent
        {
            get { return true; }
        }

        public bool IsFloating { get; set; }

        //--------------------------------------------------------------------------------------------------
        protected DockableViewModel(
            ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator = null,
            Func<Binding> getTitleBinding = null) 
            : base(localizationRegistry, eventAggregator)
        //--------------------------------------------------------------------------------------------------
        {
            // GetType() returns the runtime type, so each derived class gets its own id without
            // overriding anything.
            AutomationId = GetAutomationId(GetType());

            // The lambda reads TitleResourceKey when GetTitleBinding runs, not now, so a value set
            // later by a derived constructor is still used. With no current Application, the
            // binding source is null.
            _getTitleBinding = getTitleBinding ?? (() => CreateBinding(TitleResourceKey, System.Windows.Application.Current?.Resources["Localization"]));
            Id = Guid.NewGuid();
        }

            //--------------------------------------------------
        public virtual void OnActivate()
        //--------------------------------------------------
        {
            IsActive = true;
        }

        //--------------------------------------------------
        public virtual void OnDeactivate()
        //--------------------------------------------------
        {
            IsActive = false;
        }

        //--------------------------------------------------
        public virtual Binding GetTitleBinding()
        //--------------------------------------------------
        {
            return _getTitleBinding();
        }

        //--------------------------------------------------
        public virtual void OnPaneStateChange()
        //--------------------------------------------------
        {

        }

        //--------------------------------------------------
        protected static string GetAutomationId(Type type)
        //--------------------------------------------------
        {
            // A null type gives "paneNull"; otherwise the type name goes to
            // StringUtility.RemoveFinalChars with 9, and the result is prefixed with "pane".
            return type != null ? "pane" + StringUtility.RemoveFinalChars(type.Name, 9) : "paneNull";
        }

        //--------------------------------------------------
        protected Binding CreateBinding(string path)
        //--------------------------------------------------
        {
            return CreateBinding(path, this);
        }

        //--------------------------------------------------
        protected static Binding CreateBinding(string path, object source)
        //--------------------------------------------------
        {
            var binding = new Binding();
            binding.Source = source;
            binding.Path = new System.Windows.PropertyPath(path);
            return binding;
        }
    }
}
