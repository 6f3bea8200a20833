using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ForexTrader.Services;
using GALVENO.Services.Logging;
using SolnoTix.Services.Queues;
using SolnoTix.Tests.Shell;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// The economic calendar's facade (021 FtpFacade, IFtpFacade of the calendar list) queues the
    /// period's request on the trading API queue; run, it calls the research service at the address
    /// of the application configuration, here a host on 127.0.0.1 that the test runs.
    /// </summary>
    public class ResearchFacadeTests
    {
        private const string Answer =
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            "<GetEconomicCalendarForPeriodResponse xmlns=\"www.CyvaVia.com.WebServices\"><GetEconomicCalendarForPeriodResult><Output><EconodayResearch>" +
            "<cCountry>US</cCountry><cName>GDP</cName><cReleased_On_GMT>3/5/2024 1:30:00 PM</cReleased_On_GMT><cActual0>2.1</cActual0><cSuffix0>%</cSuffix0><cImpact>High</cImpact>" +
            "</EconodayResearch></Output></GetEconomicCalendarForPeriodResult></GetEconomicCalendarForPeriodResponse></soap:Body></soap:Envelope>";

        [Fact]
        public void EconomicCalendarOfAPeriodIsReadFromTheConfiguredResearchService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/ResearchService.asmx/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var asked = Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var answer = Encoding.UTF8.GetBytes(Answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return body;
            });

            try
            {
                // Mono finds the endpoint's contract by scanning the types of the loaded assemblies, the library's WPF
                // types too: the call runs in a launcher that loads WPF (Shell/StartChainTests).
                var output = StartChainTests.Launch(
                    "ResearchFacade",
                    "SolnoTix.Tests.Services.ResearchFacadeTests.Load()",
                    "<system.serviceModel><client><endpoint address=\"" + url + "\" binding=\"basicHttpBinding\" contract=\"ResearchServiceReference.ResearchServiceSoap\" /></client></system.serviceModel>");

                Assert.Equal("2024-03-05 13:30:00Z US:GDP 2.1%" + StartChainTests.End, output);
                Assert.Contains("<startDate>2024-03-05T00:00:00</startDate><endDate>2024-03-06T23:59:59.9999999</endDate>", asked.Result);
            }
            finally
            {
                listener.Close();
            }
        }

        /// <summary>
        /// The period's rows as the calendar list gets them, in the launcher's process.
        /// </summary>
        public static string Load()
        {
            StartChainTests.LoadWpf();
            var queue = new PellaLixRequestQueue();
            string rows = null;
            new FtpFacade(new NullLogger(), queue).GetEconomicCalendarForPeriod(
                new DateTime(2024, 3, 5),
                new DateTime(2024, 3, 6),
                data => rows = string.Join("|", data.Select(e => e.ReleaseDate.ToString("u") + " " + e.Event + " " + e.Actual)),
                error => rows = error.Exception.ToString());
            queue.Dequeue().Execute(null);
            return rows;
        }
    }
}
