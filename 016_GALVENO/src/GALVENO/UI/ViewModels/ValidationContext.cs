/*
 * Gathers every IDataErrorInfo object in a composite view model tree and reports whether all of
 * them are free of errors. Add and Remove walk the tree through GetChild, children before their
 * parent. For each composite member that reports errors, they also attach or detach this context
 * as a child and listen for its property changes. Any property change on a listened member raises
 * IsValid so bindings read it again.
 */
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GALVENO.UI.ViewModels
{
    public class ValidationContext : ObjectBase, IValidationContext
    {
        private static readonly string IsValidPropertyName = PropertyName.For<ValidationContext>(p => p.IsValid);

        public List<IDataErrorInfo> ValidationInfos { get; private set; }

        //--------------------------------------------------------------------------------------------------
        public ValidationContext(ICompositeObject model)
        //--------------------------------------------------------------------------------------------------
        {
            ValidationInfos = new List<IDataErrorInfo>();

            Add(model);
        }

        //--------------------------------------------------------------------------------------------------
        public bool IsValid
        //--------------------------------------------------------------------------------------------------
        {
            get
            {
                // Asks each object for its error with a null column name; any non-empty text makes
                // this false, and an empty list gives true.
                return ValidationInfos.All(value => String.IsNullOrEmpty(value[null]));
            }
        }

        //--------------------------------------------------------------------------------------------------
        public void Add(object viewModelBase)
        //--------------------------------------------------------------------------------------------------
        {
            var child = viewModelBase as ICompositeObject;
            if (child != null)
            {
                child.GetChild<ICompositeObject>().ForEach(Add);
            }

            var info = viewModelBase as IDataErrorInfo;

            // Objects that do not report errors are still searched for children above, but are not
            // recorded themselves.
            if (info == null)
                return;

            if (child != null)
                child.AddChild(this);

            // The cast starts from child, so only composite objects are subscribed; an
            // IDataErrorInfo that is not composite counts toward IsValid, but its changes do not
            // raise IsValid.
            var model = child as INotifyPropertyChanged;

            if (model != null)
                model.PropertyChanged += ValidationChanged;
            // Adding the same object twice records it twice and subscribes twice; each Remove call
            // undoes one of each.
            ValidationInfos.Add(info);
        }

        //--------------------------------------------------------------------------------------------------
        public void Remove(object viewModelBase)
        //--------------------------------------------------------------------------------------------------
        {
            var child = viewModelBase as ICompositeObject;
            if (child != null)
            {
                child.GetChild<ICompositeObject>().ForEach(Remove);
            }

            var info = viewModelBase as IDataErrorInfo;

            if (info == null)
                return;

            var model = child as INotifyPropertyChanged;

            if (model != null)
                model.PropertyChanged -= ValidationChanged;
            if (child != null)
                child.RemoveChild(this);

            ValidationInfos.Remove(info);
        }

        //--------------------------------------------------------------------------------------------------
        private void ValidationChanged(object sender, PropertyChangedEventArgs e)
        //--------------------------------------------------------------------------------------------------
        {
            OnPropertyChanged(IsValidPropertyName);
        }
    }
}
