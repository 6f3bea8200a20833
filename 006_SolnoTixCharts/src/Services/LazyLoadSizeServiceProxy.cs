/*
 * Defers creating the real size service until the first width or height query, then forwards every
 * call to the cached instance.
 */
using System;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class LazyLoadSizeServiceProxy<T> : ISizeService where T : ISizeService
    {
        private readonly Func<T> _getService;
        private ISizeService _chartSizeService;

        private ISizeService ChartSizeService
        {
            // If the factory returns null, nothing is cached and the next call runs it again.
            get { return _chartSizeService ?? (_chartSizeService = _getService()); }
        }

        public LazyLoadSizeServiceProxy(Func<T> getService)
        {
            _getService = getService;
        }

        public int GetWidth()
        {
            return ChartSizeService.GetWidth();
        }

        public int GetHeight()
        {
            return ChartSizeService.GetHeight();
        }
    }
}
