/*
 * Current-rate balloon template with a next-bar timer visibility flag that callers can set as well
 * as read.
 */
namespace SolnoTix.Charts.Templates.Interfaces
{
    public interface ICurrentRateBalonTemplate : IBaloonTemplateEx, IBalloonTemplate, IBalloonBaseTemplate
    {
        bool NextBarTimerVisiblity { get; set; }
    }
}
