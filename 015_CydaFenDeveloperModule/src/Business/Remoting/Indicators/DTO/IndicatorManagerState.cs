/*
 * Serializable snapshot pairing a Path string with the saved states of indicators.
 */
using System;
using SolnoTix.Charts.Services.Indicators.DTO;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
  [Serializable]
  public class IndicatorManagerState
  {
    public string Path { get; set; }
    public IndicatorState[] Indicators { get; set; }
  }
}
