using System;
using LightInject;

namespace IxneDor
{
    /// <summary>
    /// Keeps one instance per container like a per-container lifetime, but never disposes it, so an
    /// instance owned elsewhere (the container itself, a shared queue) survives the container.
    /// </summary>
    public class NoDisposableLifetimeScope : ILifetime
    {
        private readonly object _syncRoot = new object();
        private object _instance;

        /// <inheritdoc />
        public object GetInstance(Func<object> createInstance, Scope scope)
        {
            if (this._instance == null)
            {
                lock (this._syncRoot)
                {
                    if (this._instance == null)
                    {
                        this._instance = createInstance();
                    }
                }
            }

            return this._instance;
        }
    }
}
