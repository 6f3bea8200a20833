namespace IxneDor.Monads
{
    using System;

    /// <summary>
    /// Argument guards.
    /// </summary>
    public static class ArgumentCheck
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null; otherwise returns it.
        /// </summary>
        public static T CheckNull<T>(T value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            return value;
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
