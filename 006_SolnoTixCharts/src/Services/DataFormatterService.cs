/*
 * Holds the current data formatter, starting from a shared NullDataFormatter, and requests a
 * redraw each time a new one is set so the chart repaints with it.
 */
using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class DataFormatterService : IDataFormatterService
    {
        /// <summary>
        /// One static instance is shared by every service created and is used until SetFormatter is
        /// called.
        /// </summary>
        internal static readonly IDataFormatter DefaultDataFormatter = new NullDataFormatter();
        private readonly IDrawRequestor _drawRequestor;
        private IDataFormatter _formatter = DefaultDataFormatter;

        public DataFormatterService(IDrawRequestor drawRequestor)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException(nameof(drawRequestor));
            }
            _drawRequestor = drawRequestor;
        }
        public void SetFormatter(IDataFormatter formatter)
        {
            if (formatter == null)
            {
                throw new ArgumentNullException(nameof(formatter));
            }
            _formatter = formatter;
            _drawRequestor.Redraw();
        }

        public IDataFormatter GetFormatter()
        {
            return _formatter;
        }
    }
}
