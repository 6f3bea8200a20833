namespace IxneDor.Monads
{
    using System;

    /// <summary>
    /// Argument guards.
    /// </summary>
    public static class ArgumentCheck
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null.
        /// </summary>
        public static void CheckNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the text is null and
        /// <see cref="ArgumentException"/> when it is empty.
        /// </summary>
        public static void CheckNullOrEmpty(string value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);

            if (value.Length == 0)
                throw new ArgumentException("The value must not be empty.", name);
        }
    }
}
