/*
 * Holds one frame given at construction, rejecting null; it cannot be reassigned from outside.
 */
using System;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class FrameHolder : IFrameHolder
    {
        public IFrame Frame { get; private set; }

        public FrameHolder(IFrame frame)
        {
            if (frame == null)
            {
                throw new ArgumentNullException("frame");
            }

            this.Frame = frame;
        }
    }
}
