/*
 * Describes a panel to open: its ViewType, its PanelId, an optional state object and a settable
 * KpiTicket. PanelId and ViewType can be set only through the constructors. Any constructor that
 * omits an id creates a fresh Guid, so two calls never share a PanelId.
 */
namespace GALVENO.UI.Interfaces
{
    using System;
    using GALVENO.UI.Core;

    public class PanelInfo
    {
        /// <summary>
        /// Calls the full constructor with a new Guid and null state.
        /// </summary>
        public PanelInfo(ViewType type)
            : this(type, Guid.NewGuid())
        {
        }

        public PanelInfo(ViewType type, object state)
            : this(type, Guid.NewGuid(), state)
        {
        }

        public PanelInfo(ViewType type, Guid id, object state = null)
        {
            ViewType = type;
            PanelId = id;
            State = state;
        }

        public Guid PanelId { get; private set; }

        public Guid KpiTicket { get; set; }

        public ViewType ViewType { get; private set; }

        public object State { get; set; }

        public override string ToString()
        {
            // Gives the ViewType text, a pipe and then the PanelId, for example "Chart|" followed
            // by the Guid.
            return ViewType + "|" + PanelId;
        }
    }
}
