using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Tests.Shell;
using SolnoTix.UI.Business.Services;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The current-rate balloon of the chart's value ruler (TradeTextBuilder.GetCurrentRateText): the
    /// last price and the time left until the next bar.
    /// </summary>
    public class TradeTextBuilderTests
    {
        [Fact]
        public void ADailyBarWithHoursLeftCountsDownInHoursAndMinutes()
        {
            // The builder takes the chart's view model: it loads in the start chain's launcher.
            var output = StartChainTests.Launch("RateBalloon", "new SolnoTix.Tests.UI.TradeTextBuilderTests.Balloon().Run()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// The balloon of a daily chart, in the launcher's process; it gives the failure, if any.
        /// </summary>
        public sealed class Balloon
        {
            private static readonly DateTime BarDate = new DateTime(2024, 1, 2, 22, 0, 0, DateTimeKind.Utc);

            public string Run()
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    this.ShowTheDailyBalloon();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void ShowTheDailyBalloon()
            {
                // LocalizableObject takes the event aggregator from the service locator, as the bootstrapper sets it.
                var container = new IxneDor.Container();
                container.RegisterInstance<Prism.Events.IEventAggregator>(new Prism.Events.EventAggregator());
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => new GALVENO.Services.Core.LightInjectServiceLocator(container));

                var builder = new TradeTextBuilder(Stand<ILocalizationRegistry>.Make(Reply), Stand<IDataFormatterService>.Make(Reply),
                    Stand<IModelTracker>.Make(Reply), Stand<IPeriodService>.Make(Reply), Stand<IBarService>.Make(Reply),
                    Stand<ITickService>.Make(Reply), Stand<IChartTypeService>.Make(Reply), Stand<ITemplateService>.Make(Reply),
                    Stand<GALVENO.Services.Time.ITimeService>.Make(Reply), Stand<IListItemFactory>.Make(Reply), null);

                // Bars at 2 and 3 January 22:00: the next opens on 4 January 22:00, 3 h 5 min after now.
                Assert.Equal("1.5\n03h:05m", builder.GetCurrentRateText());
            }

            /// <summary>
            /// The chart's services: a bid of 1.5, two daily bars, now 4 January 18:55 UTC; other
            /// interfaces are answered the same way.
            /// </summary>
            private static object Reply(IMethodCallMessage call)
            {
                switch (call.MethodName)
                {
                    case "GetPrice": return 1.5m;
                    case "FormatPrice": return "1.5";
                    case "GetLtrMarkedString": return call.InArgs[0];
                    case "GetPeriod": return PeriodType.Day;
                    case "GetCount": return 2;
                    case "GetDate": return BarDate.AddDays(1 - (int)call.InArgs[0]);
                    case "get_UtcNow": return BarDate.AddDays(2).AddHours(-3).AddMinutes(-5);
                    case "get_NextBarTimerVisiblity": return true;
                }

                var type = ((MethodInfo)call.MethodBase).ReturnType;
                return type.IsInterface
                    ? typeof(Stand<>).MakeGenericType(type).GetMethod("Make").Invoke(null, new object[] { (Func<IMethodCallMessage, object>)Reply })
                    : null;
            }
        }
    }
}
