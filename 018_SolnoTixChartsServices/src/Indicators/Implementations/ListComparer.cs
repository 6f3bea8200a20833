/*
 * Finds how a new bar list lines up with the previous one. Compare skips index 0 in both lists and
 * takes the first old bar, from index 1 upward, that object.Equals some new bar from index 1
 * upward. FirstMatchIndex is that new index and MatchingElementShift is the new index minus the
 * old; a negative shift, or a list of fewer than two bars, counts as no match.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using System.Collections.Generic;
    using IxneDor.Algo.Interfaces;

    internal class ListComparer
    {
        private readonly IList<IDataBar> _newArray;
        private readonly IList<IDataBar> _oldArray;

        public int FirstMatchIndex { get; private set; }

        public int MatchingElementShift { get; private set; }

        public bool MatchFound { get; private set; }

        public ListComparer(IList<IDataBar> newArray, IList<IDataBar> oldArray)
        {
            if (newArray == null)
                throw new ArgumentNullException("newArray");
            if (oldArray == null)
                throw new ArgumentNullException("oldArray");

            _newArray = newArray;
            _oldArray = oldArray;
        }

        public void Compare()
        {
            MatchFound = false;
            if (_oldArray.Count < 2 || _newArray.Count < 2)
            {
                return;
            }

            for (var j = 1; j < _oldArray.Count; j++)
            {
                for (var i = 1; i < _newArray.Count; i++)
                {
                    if (Equals(_oldArray[j], _newArray[i]))
                    {
                        FirstMatchIndex = i;
                        MatchingElementShift = i - j;
                        // E.g. old [A,B,C,D] and new [C,D]: B and C find nothing past new index 0,
                        // D matches at new 1 against old 3, the shift is -2, so MatchFound is
                        // false.
                        MatchFound = (MatchingElementShift >= 0);
                        return;
                    }
                }
            }
        }
    }
}
