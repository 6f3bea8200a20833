namespace SolnoTix.UI
{
    using System.Windows;

    /// <summary>
    /// Deriving from Freezable lets an instance declared as a resource inherit the DataContext.
    /// Elements outside the visual tree can then bind through Data.
    /// </summary>
    public class BindingProxy : Freezable
    {
        #region Overrides

        /// <summary>
        /// Freezable requires this to create the instances used when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data",
                typeof(object),
                typeof(BindingProxy),
                new UIPropertyMetadata(null));
    }
}
