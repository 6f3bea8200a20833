/*
 * Exposes the value ruler view as the Y ruler size service through the generic lazy proxy, which
 * receives a factory for the view instead of the view itself.
 */
using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Views;

namespace SolnoTix.Charts.Services
{
    public class LazyLoadYRullerSizeSizeServiceProxy : LazyLoadSizeServiceProxy<ValueRulerView>, IYRullerSizeService
    {
        public LazyLoadYRullerSizeSizeServiceProxy(Func<ValueRulerView> getService)
            : base(getService)
        {
        }
    }
}
