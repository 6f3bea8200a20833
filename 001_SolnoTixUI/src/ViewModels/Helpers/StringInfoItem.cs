/*
 * Info item whose display text is the string Value itself; both properties read and write one
 * field.
 */
namespace SolnoTix.UI.ViewModels.Helpers
{
    public class StringInfoItem : InfoItem
    {
        #region Private fields

        private string _value;

        #endregion

        #region Public Properties

        public string Value
        {
            get { return _value; }
            set
            {
                // ValueString shares the field, so its change is announced only when Set reports a
                // real change.
                if(Set(ref _value, value))
                    OnPropertyChanged(nameof(ValueString));
            }
        }

        public override string ValueString
        {
            get { return _value; }
            // Writes the field directly, with no change notification for either property.
            protected set { _value = value; }
        }

        #endregion
    }
}
