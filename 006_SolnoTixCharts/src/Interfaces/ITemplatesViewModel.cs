using System.Collections.Generic;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// View-model behind the template menu: switching, saving and listing chart templates.
    /// </summary>
    public interface ITemplatesViewModel
    {
        /// <summary>
        /// Chart template key
        /// </summary>
        string TemplateKey
        {
            get;
        }

        /// <summary>
        /// Command to change chart template
        /// </summary>
        IDelegateCommand<ITemplateInfo> ChangeTemplateCommand
        {
            // The parameter is the template to switch to.
            get;
        }

        /// <summary>
        /// Command to save chart template as many template
        /// </summary>
        IDelegateCommand SaveTemplateAsCommand
        {
            get;
        }

        /// <summary>
        /// Command to save chart template
        /// </summary>
        IDelegateCommand SaveTemplateCommand
        {
            get;
        }

        /// <summary>
        /// All chart templates
        /// </summary>
        IEnumerable<ITemplateInfo> ChartTemplates
        {
            get;
        }

    }
}
