/*
 * Serializable trigger that adds only a Name to the data shared through TriggerBase and exposes it
 * as ITrigger.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [System.Serializable]
    internal class Trigger : TriggerBase, ITrigger
    {
        #region PROPERTIES

        public string Name { get; set; }

        #endregion
    }
}
