/*
 * Holds the chart's bar series and answers index, date, count and window queries over it. It also
 * serves value ranges through IValueRangeService.
 */
using System;
using System.Collections.Generic;

using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface IBarService : IValueRangeService
    {
        void SetBars( IEnumerable<IDataBar> bars );
        IDataBar GetBar( int index );
        int IndexOf( IDataBar bar );
        IEnumerable<IDataBar> SelectBars( int startIndex, int itemCount );

        DateTime GetFirstDate();
        DateTime GetDate( int index );
        DateTime GetLastDate();

        int GetCount();
        int NormalizeIndex( int estimatedStartIndex );
        IDatePoint[] GetAllDates();

        /// <summary>
        /// Reports whether bars exist for the window of itemCount bars that starts at startIndex.
        /// </summary>
        bool HasData( int startIndex, int itemCount );
    }
}
