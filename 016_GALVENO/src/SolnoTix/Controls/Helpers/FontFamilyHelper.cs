/*
 * Computes and caches, per typeface name and width, the largest whole font size from 20 down to 5
 * at which a string of one to ten characters fits. Lookups take a read lock on a shared
 * dictionary; a miss measures text with WPF FormattedText and caches the result under a write
 * lock.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace SolnoTix.Controls.Helpers
{
    /// <summary>
    /// Picks a font size at which a string of a given length fits a width, cached per font family and width.
    /// </summary>
    public static class FontFamilyHelper
    {
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static double GetCompatibleSize(this FontFamily family, int stringLength, double possibleWidth)
        {
            // The cache key combines the family source and the width.
            return GetSize(stringLength, family.Source, possibleWidth);
        }

        private static double GetSize(int count, string key, double actualWidth)
        {
            SizeCollection sizes;
            // A miss builds the collection outside any lock, so two threads may measure the same
            // key at once.
            if (!TryGetSize(CacheKey(key, actualWidth), out sizes))
                sizes = CreateCollection(key, actualWidth);

            return sizes.GetSize(count);
        }

        private static string CacheKey(string key, double actualWidth)
        {
            return key + "|" + actualWidth.ToString("R", CultureInfo.InvariantCulture);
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

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private static SizeCollection CreateCollection(string key, double actualWidth)
        {
            var res = new SizeCollection(key, actualWidth);

            // If the write lock is not obtained within 100 ms, the new collection is still
            // returned but not cached, so the next call measures again.
            if (Lock.TryEnterWriteLock(100))
            {
                try
                {
                    // If another thread already cached the same key, its entry is replaced.
                    Sizes[CacheKey(key, actualWidth)] = res;
                }
                finally
                {
                    Lock.ExitWriteLock();
                }
            }


            return res;
        }

        private static readonly ReaderWriterLockSlim Lock = new ReaderWriterLockSlim();
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private static readonly Dictionary<string, SizeCollection> Sizes = new Dictionary<string, SizeCollection>();

        private class SizeCollection
        {
            private const int MinFontSize = 4;
            private const int MaxFontSize = 20;
            private const int MaxStringLength = 10;
            /// <summary>
            /// Slot i holds the font size for i+1 characters; slots the loop below never reaches
            /// stay 0.
            /// </summary>
            private readonly double[] _sizes = new double[MaxStringLength];
            private readonly Typeface _font;

            public SizeCollection(string key, double actualWidth)
            {
                _font = new Typeface(key);
                var charIndex = 0;
                // Sizes step down from 20 to 5 while charIndex only advances, so each slot gets
                // the largest size at which i+1 characters fit. E.g. width 100 and 11-pixel
                // characters at size 20: (i+1)*11<100 fills slots 0 to 8 with 20, and slot 9 waits
                // for a size whose character width is under 10.
                for (var fontSize = MaxFontSize; fontSize > MinFontSize; fontSize--)
                {
                    var charSize = GetChartSize(fontSize);
                    while (charIndex < MaxStringLength && (charIndex + 1) * charSize < actualWidth)
                    {
                        _sizes[charIndex] = fontSize;
                        charIndex++;
                    }

                    if (charIndex >= MaxStringLength)
                        return;
                }
            }

            private double GetChartSize(int fontSize)
            {
                // One character's width is taken as half the width of "99" at this size.
                var result = new FormattedText("99", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                                               _font, fontSize, Brushes.Black).Width / 2;
                return result;
            }

            public double GetSize(int count)
            {
                // count is used as the index directly, so count 3 reads the slot filled for four
                // characters; counts of ten or more read the last slot.
                if (count < _sizes.Length)
                    return _sizes[count];
                return _sizes[_sizes.Length - 1];
            }
        }
    }
}
