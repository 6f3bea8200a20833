/*
 * Extends the shared account commands with feedback, client-message and performance-analytics
 * commands; the analytics command is asynchronous and replaceable through its setter.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.UI;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public interface ITerminalAccountCommands : IAccountCommands
    {
        bool IsPerformanceAnalyticVisible { get; }
        IAsyncCommand PerformanceAnalyticCommand { get; set; }
        IDelegateCommand FeedbackCommand { get; }
        IDelegateCommand ClientMessagesCommand { get; }
    }
}
