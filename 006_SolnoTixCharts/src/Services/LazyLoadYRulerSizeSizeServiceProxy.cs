/*
 * Lazy size proxy fixed to ValueRulerView and exposed as the Y ruler's size service.
 */
using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Views;

namespace SolnoTix.Charts.Services
{
    public class LazyLoadYRulerSizeSizeServiceProxy : LazyLoadSizeServiceProxy<ValueRulerView>, IYRulerSizeService
    {
        public LazyLoadYRulerSizeSizeServiceProxy(Func<ValueRulerView> getService) : base(getService)
        {
        }
    }
}
