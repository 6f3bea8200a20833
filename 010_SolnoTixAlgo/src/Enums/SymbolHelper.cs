/*
 * Turns a Symbol into a one-character string from its numeric value; None yields an empty string.
 */
using System;

namespace SolnoTix.Algo.Enums
{
    public static class SymbolHelper
    {
        public static string ToText(this Symbol symbol)
        {
            if (symbol == Symbol.None)
                return String.Empty;
            return new string(new []{ (char)symbol });
        }
    }
}
