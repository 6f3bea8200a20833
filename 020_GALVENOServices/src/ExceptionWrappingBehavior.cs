namespace GALVENO.Services
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Turns the failure of a call to an outside server into a ServerException, so that callers
    /// handle one exception type whatever the transport raised.
    /// </summary>
    public static class ExceptionWrappingBehavior
    {
        /// <summary>
        /// The task's result; a failure comes out as a ServerException wrapping the original.
        /// </summary>
        public static async Task<T> WithExceptionWrapping<T>(this Task<T> task)
        {
            try
            {
                return await task.ConfigureAwait(false);
            }
            catch (ServerException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServerException(e.Message, e);
            }
        }

        /// <summary>
        /// The task's result; a failure is first shown to <paramref name="onException"/> (when given),
        /// which may throw an exception of its own, and otherwise comes out as a ServerException.
        /// </summary>
        public static async Task<T> WithExceptionWrapping<T>(this Task<T> task, Action<Exception> onException)
        {
            try
            {
                return await task.ConfigureAwait(false);
            }
            catch (ServerException)
            {
                throw;
            }
            catch (Exception e)
            {
                onException?.Invoke(e);
                throw new ServerException(e.Message, e);
            }
        }

        /// <summary>
        /// Waits for the task; a failure comes out as a ServerException wrapping the original.
        /// </summary>
        public static async Task WithExceptionWrapping(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (ServerException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServerException(e.Message, e);
            }
        }
    }
}
