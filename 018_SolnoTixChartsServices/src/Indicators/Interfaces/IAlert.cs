/*
 * Alert signal with its text, sound and an enabled switch.
 */
namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IAlert : ITriggerBase
    {
        string Text { get; set; }
        string Sound { get; set; }
        bool Enabled { get; set; }
    }
}
