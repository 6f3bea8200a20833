/*
 * Indicator snapshot that makes AlgorithmState's constructors public, including a parameterless
 * one that serializers can call.
 */
using System;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.DTO
{
    [Serializable]
    public class IndicatorState : AlgorithmState
    {
        public IndicatorState()
        {
        }

        public IndicatorState(IIndicatorAdapter adapter) : base(adapter)
        {
        }
    }
}
