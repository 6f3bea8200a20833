/*
 * Queued, disposable diagnostic request with a progress callback, countdown event, cancellation
 * token and a string array result.
 */
using System;
using System.Threading;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Diagnostics.Tasks
{
	public interface IDiagnosticTask : IRequest, IDisposable
	{
		Action ChangeProgressCallback { get; set; }
		CountdownEvent CountdownEvent { get; set; }
		string[] Result { get; }
		CancellationToken CancellationToken { get; set; }
	}
}
