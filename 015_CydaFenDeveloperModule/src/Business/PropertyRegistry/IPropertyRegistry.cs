/*
 * Joins the common and chart property registries and adds a Properties view model.
 */
using IxneDor.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace CydaFen.DeveloperModule.Business.PropertyRegistry
{
    public interface IPropertyRegistry : ICommonPropertyRegistry, IChartPropertyRegistry
    {
        PropertyViewModel Properties { get; }
    }
}
