/*
 * Checks that RegisterRunnableService, called once per runnable, lists each runnable exactly once
 * among the container's IRunnable instances. It also checks that the listed object is the very
 * instance resolved for its service interface.
 */
using System.Linq;
using GALVENO.Services;
using IxneDor.Interfaces;
using LightInject;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 020's RegisterRunnableService: every registered runnable is listed once for the application to
    /// start, and is the same instance its service resolves to.
    /// </summary>
    public class RunnableRegistrationTests
    {
        public interface IQuotes
        {
        }

        public interface INews
        {
        }

        [Fact]
        public void EachRunnableServiceIsListedOnceAndSharedWithItsService()
        {
            var container = new IxneDor.Container();
            container.RegisterRunnableService<Quotes, IQuotes>();
            container.RegisterRunnableService<News, INews>();

            var runnables = container.GetAllInstances<IRunnable>().ToArray();

            // Two entries for two registrations shows that no runnable was listed twice.
            Assert.Equal(2, runnables.Length);
            // Same compares references, so a separately created second instance of Quotes would
            // fail here.
            Assert.Same(container.GetInstance<IQuotes>(), runnables.OfType<Quotes>().Single());
            Assert.Same(container.GetInstance<INews>(), runnables.OfType<News>().Single());
        }

        /// <summary>
        /// Start and Stop are empty because only the types and their identity matter.
        /// </summary>
        public sealed class Quotes : IRunnable, IQuotes
        {
            public void Start()
            {
            }

            public void Stop()
            {
            }
        }

        public sealed class News : IRunnable, INews
        {
            public void Start()
            {
            }

            public void Stop()
            {
            }
        }
    }
}
