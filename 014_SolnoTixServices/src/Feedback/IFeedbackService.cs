/*
 * Submits feedback of a given kind with free-text comments, as an asynchronous task.
 */
using System.Threading.Tasks;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Feedback
{
	public interface IFeedbackService
	{
		Task Submit(FeedbackType feedbackType, string comments);
	}
}
