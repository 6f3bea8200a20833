/*
 * Abstract base for class-level validators. Validate stores the parameter dictionary and a fresh
 * result, calls the subclass's OnValidate, and returns whatever errors that call added. Subclasses
 * read values through Get and record failures through AddError. Both depend on the state Validate
 * has just set, so they work only during OnValidate. For turns a member lambda into that member's
 * name, for use as a parameter key.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class ValidatorAttribute : Attribute, IValidator
    {
        private ValidationResult _validationResult;
        private IDictionary<string, object> _parameters;

        protected abstract void OnValidate();

        public IValidationResult Validate(IDictionary<string, object> parameters)
        {
            _validationResult = new ValidationResult();
            _parameters = parameters;

            OnValidate();

            return _validationResult;
        }


        protected void AddError(string message)
        {
            _validationResult.AddError(message);
        }

        /// <summary>
        /// A missing name gives default(T), for example 0 for int.
        /// </summary>
        protected T Get<T>(string propertyName) where T: new()
        {
            if (_parameters.ContainsKey(propertyName))
            {
                // Convert.ChangeType rounds when it narrows, so a double 14.7 read as int gives
                // 15. A value that can't be converted throws.
                return (T)Convert.ChangeType(_parameters[propertyName], typeof(T));
            }

            return default(T);
        }

        protected static string For<TObject>(Expression<Func<TObject, object>> expression)
        {
            MemberExpression memberExpression = null;

            switch (expression.Body.NodeType)
            {
                case ExpressionType.Convert:
                    // A member of value type, such as an int property, is boxed to object, so the
                    // lambda body is a Convert node around the member access.
                    memberExpression = ((UnaryExpression)expression.Body).Operand as MemberExpression;
                    break;
                case ExpressionType.MemberAccess:
                    memberExpression = expression.Body as MemberExpression;
                    break;
            }

            if (memberExpression == null)
            {
                // Method calls, constants and any other bodies are not member accesses and are
                // rejected here.
                throw new ArgumentException("Not a member access", nameof(expression));
            }

            return memberExpression.Member.Name;
        }
    }
}
