using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines API to math functionality
    /// </summary>
    public interface IMathUtility
    {
        /// <summary>
        /// Calculate the sum for the specified series presume
        /// <paramref name="period"/> bars started from <paramref name="barIndex"/>
        /// </summary>
        /// <param name="barSeries"></param>
        /// <param name="barIndex"></param>
        /// <param name="period"></param>
        /// <param name="ignoreNaN"></param>
        /// <returns></returns>
        double Sum(IDataSeries barSeries, int barIndex, int period, bool ignoreNaN = true);

        /// <summary>
        /// Calculate cumulative sum for given series
        /// </summary>
        /// <returns></returns>
        double Cum(IDataSeries barSeries, int barIndex);

        /// <summary>
        /// Divide two numbers
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        double Div(double src, double dest);

        /// <summary>
        /// Return the value of specefied value rounded to the nearest integer
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        double Int(double src);

        /// <summary>
        /// Return the negative value of the specified value
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        double Neg(double src);

        /// <summary>
        /// Determine whether the specified value is a prime number
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        bool IsPrimeNumer(long number);
    }
}
