/*
 * Holds a workspace name, set by constructor or property, and returns it as the object's string
 * form.
 */
namespace SolnoTix.UI.Business.WorkSpace
{
    public class WorkspaceInfoBase
    {
        public WorkspaceInfoBase(string name)
        { 
            Name = name;
        }

        /// <summary>
        /// Leaves Name null until the property is assigned.
        /// </summary>
        public WorkspaceInfoBase()
        {
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
