/*
 * Holds a decimal and keeps its display text in step: each Value assignment formats the value
 * through the injected formatter's FormatMoney into ValueString. Setting Culture reassigns Value
 * to itself so that the text is rebuilt.
 */
using IxneDor.Core;
using SolnoTix.Interfaces;
using System;
using System.Globalization;

namespace SolnoTix.UI.ViewModels.Helpers
{
    public class DecimalInfoItem : InfoItem
    {
        #region Private fields

        private readonly IDataFormatter _dataFormatter;
        private decimal _value;
        private string _valueString;
        private CultureInfo _culture;

        #endregion

        #region Public Properties

        public decimal Value
        {
            get { return _value; }
            set
            {
                Set(ref _value, value);
                // Reformats on every assignment, even when Set finds the value unchanged; the
                // Culture setter relies on that.
                ValueString = _dataFormatter.FormatMoney(value);
            }
        }

        public override string ValueString
        {
            get { return _valueString; }
            protected set { Set(ref _valueString, value); }
        }

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                Set(ref _culture, value);
                // Self-assignment reruns the formatting in the Value setter.
                Value = Value;
            }
        }

        #endregion

        #region Constructors

        public DecimalInfoItem(IDataFormatter dataFormatter)
        {
            if (dataFormatter == null)
                throw new ArgumentNullException(nameof(dataFormatter));

            _dataFormatter = dataFormatter;
        }

        #endregion
    }
}
