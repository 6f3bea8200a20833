/*
 * Base for a named display entry: subclasses supply ValueString as the shown text, and IsRed is a
 * flag raised through the same change notification as Name.
 */
using IxneDor.Core;

namespace SolnoTix.UI.ViewModels.Helpers
{
    public abstract class InfoItem : ObjectBase
    {
        #region Private fields

        private bool _isRed;
        /// <summary>
        /// Starts empty, not null.
        /// </summary>
        private string _name = string.Empty;

        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public abstract string ValueString { get; protected set; }

        public bool IsRed
        {
            get { return _isRed; }
            set { Set(ref _isRed, value); }
        }

        #endregion
    }
}
