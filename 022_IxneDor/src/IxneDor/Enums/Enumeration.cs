namespace IxneDor.Enums
{
    /// <summary>
    /// Base of the open enumerations: classes whose values are instances made through an
    /// <see cref="EnumerationSource{T}"/>, one per name.
    /// </summary>
    public abstract class Enumeration
    {
        /// <summary>
        /// Initializes a value with its id and name.
        /// </summary>
        protected Enumeration(int id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Gets the id, given in the order the values were created.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Returns the name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
