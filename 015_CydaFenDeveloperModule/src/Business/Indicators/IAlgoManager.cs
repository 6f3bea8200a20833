/*
 * Declares three operations on an ICodePackage: compile it, display it against a DataSeries, and
 * publish it.
 */
namespace CydaFen.DeveloperModule.Business.Indicators
{
    using Business.QuoteStorage;
    using SolnoTix.Algo.Core.Interfaces;

    public interface IAlgoManager
    {
        void Compile(ICodePackage package);

        void Display(ICodePackage package, DataSeries series);

        void Publish(ICodePackage package);
    }
}
