/*
 * Declares the publish/subscribe events for chart templates: a change event whose arguments carry
 * a template name and its template, a rename event, and a list-changed event whose payload is an
 * array of template infos.
 */
using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.Business.Events
{
	public class ChartTemplateChangedEvent : CiPubSubEvent<ChartTemplateChangedEventArgs>
	{
	}

	public class ChartTemplateChangedEventArgs : EventArgs
	{
		public string TemplateName { get; private set; }
		public ChartTemplate Template { get; private set; }
		/// <summary>
		/// Both arguments are required; a null name or template throws ArgumentNullException before
		/// either property is set.
		/// </summary>
		public ChartTemplateChangedEventArgs(string templateName, ChartTemplate template)
		{
			if (templateName == null)
			{
				throw new ArgumentNullException("templateName");
			}
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}

			TemplateName = templateName;
			Template = template;
		}
	}

    public class ChartTemplateRenamedEvent : CiPubSubEvent<ChartTemplateRenamedEventArgs>
    {
    }

    public class ChartTemplateListChangedEvent : CiPubSubEvent<SolnoTix.Charts.Interfaces.ITemplateInfo[]>
    {
    }
}
