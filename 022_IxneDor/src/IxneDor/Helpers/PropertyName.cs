namespace IxneDor.Helpers
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Property names taken from lambda expressions, so renaming a property renames its notifications.
    /// </summary>
    public static class PropertyName
    {
        /// <summary>
        /// The name of the property the expression reads, e.g. <c>For&lt;Model&gt;(p =&gt; p.Title)</c> is "Title".
        /// </summary>
        public static string For<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// The name of the property the expression reads, e.g. <c>For(() =&gt; Title)</c> is "Title".
        /// </summary>
        public static string For(Expression<Func<object>> expression)
        {
            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// True when the property name is the name of one of the given properties.
        /// </summary>
        public static bool Or(this string propertyName, params Expression<Func<object>>[] properties)
        {
            return properties.Any(e => GetMemberName(e.Body) == propertyName);
        }

        private static string GetMemberName(Expression body)
        {
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;

            var member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression must read a property or field.", nameof(body));

            return member.Member.Name;
        }
    }
}
