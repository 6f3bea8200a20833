/*
 * A log4net appender that forwards logged exceptions to the analytics facade as exception hits,
 * marked fatal when the logging level is Fatal. The facade assigns itself to this appender's
 * property when it is constructed, and until that happens every event is dropped. Any error inside
 * Append is written to the console instead of being thrown back into the logging pipeline.
 */
namespace GoogleAnalytics.Services
{
    using System;
    using System.Linq;
    using System.Text;

    using GALVENO.Services;

    using log4net;
    using log4net.Appender;
    using log4net.Core;

    public class GoogleAnalyticsAppender : AppenderSkeleton
    {
        public IGoogleAnalyticsFacade GoogleAnalyticsFacade { get; set; }

        protected override void Append(LoggingEvent loggingEvent)
        {
            try
            {
                // Skips events without an exception and exceptions classed as server exceptions.
                // It also skips messages that mention this namespace, so failures logged by the
                // analytics code are not reported again.
                if (GoogleAnalyticsFacade == null || loggingEvent.ExceptionObject == null || loggingEvent.ExceptionObject.IsServerException() || loggingEvent.RenderedMessage.Contains(GetType().Namespace))
                {
                    return;
                }
                
                var message = string.Format("{0} {1}", loggingEvent.ExceptionObject.GetType().Name, loggingEvent.ExceptionObject.StackTrace?.Trim());
                message = CropMessage(message);

                if (!string.IsNullOrEmpty(message))
                {
                    GoogleAnalyticsFacade.TrackException(message, loggingEvent.Level == Level.Fatal);
                }
            }
            catch (Exception ex)
            {               
                Console.WriteLine(ex.ToString());
            }
        }

        private static string CropMessage(string input)
        {
            // Keeps the longest prefix whose UTF-8 size, rechecked per character, stays under 150
            // bytes. For example, 200 ASCII characters give the first 149, because the 150th makes
            // the count 150.
            return new string(input.TakeWhile((c, i) => Encoding.UTF8.GetByteCount(input.Substring(0, i + 1)) < 150).ToArray());
        }
    }
}
