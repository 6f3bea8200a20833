/*
 * Marker attribute with no members; its uses are kept only where COMMONDPS is defined.
 */
using System;
using System.Diagnostics;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    [Conditional("COMMONDPS")]
    internal sealed class CommonDependencyPropertyAttribute : Attribute
    {
        public CommonDependencyPropertyAttribute()
        {
        }
    }
}
