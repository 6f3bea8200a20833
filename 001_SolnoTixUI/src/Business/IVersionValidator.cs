/*
 * Validates the version with a cancellation token and success, abort or error callbacks, plus a
 * silent update.
 */
using System;
using System.Threading;

namespace SolnoTix.UI.Business
{
    public interface IVersionValidator
    {
        bool SilentUpdate();
        void Validate(CancellationToken token, Action onSuccess, Action onAbort, Action<Exception> onError);
    }
}
