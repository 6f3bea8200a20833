/*
 * Sets the chart's cursor shape from a CursorType and sets its tooltip text.
 */
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Interfaces
{
    public interface ICursorService
    {
        void SetCursor( CursorType type );
        void SetTooltip( string text );
    }
}
