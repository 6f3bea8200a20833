using SolnoTix.Charts.Services.Data;
using GALVENO.Services.CiPrism;

namespace SolnoTix.Charts.Services.Events
{
    /// <summary>
    /// Передает построенные архивные данные из сервиса маркет даты
    /// </summary>
    public class BarHistoryEvent : CiPubSubEvent<BarHistoryData>
    {
    }
}
