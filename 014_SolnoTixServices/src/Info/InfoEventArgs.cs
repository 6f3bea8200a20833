/*
 * Carries the key of the changed record, or Guid.Empty for a bulk change.
 */
using System;

namespace SolnoTix.Services.Info
{
    public class InfoEventArgs: EventArgs
    {
        public InfoEventArgs(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; private set; }
    }
}
