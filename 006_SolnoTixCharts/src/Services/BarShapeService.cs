/*
 * Declares an internal chart service class with no members or behaviour.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Services
{
    internal class BarShapeService
    {
    }
}
