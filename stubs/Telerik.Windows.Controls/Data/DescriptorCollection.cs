// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the descriptor collections.
namespace Telerik.Windows.Data
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;

    /// <summary>
    /// Sort or filter descriptors of a grid; changes can be held back and applied at once.
    /// </summary>
    public class DescriptorCollection<T> : ObservableCollection<T>
    {
        private int suspended;

        private bool changed;

        /// <summary>
        /// Holds back change notifications until ResumeNotifications.
        /// </summary>
        public void SuspendNotifications() => this.suspended++;

        /// <summary>
        /// Lets notifications go again; one reset is raised if anything changed meanwhile.
        /// </summary>
        public void ResumeNotifications()
        {
            if (this.suspended > 0 && --this.suspended == 0 && this.changed)
            {
                this.changed = false;
                base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Raises the change unless notifications are held back.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.suspended > 0)
            {
                this.changed = true;
                return;
            }

            base.OnCollectionChanged(e);
        }
    }
}
