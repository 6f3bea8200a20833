/*
 * Abstract base for class-level algorithm markers, holding a name, a GUID system id and optional
 * description and format text; IsOverlay starts as true.
 */
using System;

namespace SolnoTix.Algo.Attributes
{
    public abstract class AlgorithmAttribute : Attribute
    {
        public bool IsOverlay { get; set; }

        public string Name { get; private set; }

        public Guid SystemId { get; private set; }

        public string Description { get; set; }

        public string Format { get; set; }

        protected AlgorithmAttribute(string name, string id)
        {
            IsOverlay = true;

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            Name = name;
            // new Guid throws FormatException when id is not a GUID string, so a bad id fails at
            // the moment the attribute is read.
            SystemId = new Guid(id);
        }
    }
}
