/*
 * Validator that reads two named parameters as integers and adds the given message when the left
 * one is at least the right one.
 */
using System.Linq.Expressions;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Attributes
{
    public class GreaterOrEualAttribute : ValidatorAttribute
    {
        private readonly string leftPropertyName;
        private readonly string rightPropertyName;
        private readonly string message;

        public GreaterOrEualAttribute(string leftPropertyName, string rightPropertyName, string message)
        {
            this.leftPropertyName = leftPropertyName;
            this.rightPropertyName = rightPropertyName;
            this.message = message;
        }

        protected override void OnValidate()
        {
            // A name missing from the parameters reads as 0. For example, left 20 and right 14
            // gives 20 >= 14, so the message is added.
            if (Get<int>(leftPropertyName) >= Get<int>(rightPropertyName))
            {
                AddError(message);
            }
        }
    }
}
