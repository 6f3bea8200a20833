namespace GALVENO.UI.Helpers
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Media;

    /// <summary>
    /// Sizes are cached per family name and available width.
    /// </summary>
    public static class FontFamilyHelper
    {
        /// <summary>
        /// Подбирает наибольший размер шрифта (от 5 до 20), при котором строка из заданного
        /// количества символов уместится на доступной ширине. Ширина символа оценивается
        /// по строке "99". Результат кэшируется по семейству шрифта и ширине.
        /// </summary>
        /// <param name="family">Семейство шрифта</param>
        /// <param name="stringLength">Количество символов</param>
        /// <param name="possibleWidth">Возможная ширина</param>
        public static double GetCompatibleSize(
            this System.Windows.Media.FontFamily family,
            int stringLength,
            double possibleWidth)
        {
            return GetSize(stringLength, family.Source, possibleWidth);
        }


        private static readonly ReaderWriterLockSlim Lock = new ReaderWriterLockSlim();
        private static readonly Dictionary<string, SizeCollection> Sizes = new Dictionary<string, SizeCollection>();

        private static string GetCacheKey(string key, double actualWidth)
        {
            return key + "|" + actualWidth.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static double GetSize(int count, string key, double actualWidth)
        {
            SizeCollection result;
            if (!TryGetSize(GetCacheKey(key, actualWidth), out result))
            {
                // Two threads can miss the cache together. The later one then overwrites the
                // entry with an equal result, and if the write lock is not taken within 100 ms
                // the result is simply not cached.
                result = CreateCollection(key, actualWidth);
            }
            return result.GetSize(count);
        }

        private static bool TryGetSize(string key, out SizeCollection res)
        {
            Lock.EnterReadLock();
            try
            {
                return Sizes.TryGetValue(key, out res);
            }
            finally
            {
                Lock.ExitReadLock();
            }
        }

        private static SizeCollection CreateCollection(string key, double actualWidth)
        {
            var result = new SizeCollection(key, actualWidth);
            if (Lock.TryEnterWriteLock(100))
            {
                try
                {
                    Sizes[GetCacheKey(key, actualWidth)] = result;
                }
                finally
                {
                    Lock.ExitWriteLock();
                }
            }
            return result;
        }

        private class SizeCollection
        {
            private const int MinFontSize = 4;
            private const int MaxFontSize = 20;
            private const int MaxStringLength = 10;

            private readonly System.Windows.Media.Typeface _font;
            private readonly double[] _sizes = new double[MaxStringLength];

            public SizeCollection(string key, double actualWidth)
            {
                _font = new Typeface(key);
                var len = 0;
                // Walks sizes from 20 down to 5, since 4 is excluded, filling each slot len with
                // the largest size at which len + 1 characters fit. Slots never reached stay 0.
                for (var fontSize = MaxFontSize; fontSize > MinFontSize; fontSize--)
                {
                    var gapWidth = GetChartSize(fontSize);
                    // Example: a width of 100 and 8 px per character at size 20 gives 12
                    // characters, so all 10 slots get 20.
                    while (len < MaxStringLength && (len + 1) * gapWidth < actualWidth)
                    {
                        _sizes[len] = fontSize;
                        len++;
                    }
                    if (len >= MaxStringLength)
                    {
                        break;
                    }
                }
            }

            private double GetChartSize(int fontSize)
            {
                // Half of the width of "99" estimates the width of one digit in the current
                // culture.
                return new FormattedText(
                        "99",
                        System.Globalization.CultureInfo.CurrentCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        _font,
                        fontSize,
                        Brushes.Black).Width / 2.0;
            }

            public double GetSize(int count)
            {
                // Slot count holds the size for count + 1 characters. Counts of 10 or more reuse
                // the last slot. A negative count throws.
                if (count < _sizes.Length)
                {
                    return _sizes[count];
                }
                return _sizes[_sizes.Length - 1];
            }
        }
    }
}
