/*
 * Drives a user login as a series of steps that report progress to an ILoginModel. Login stores
 * the model, rewinds the step counter and creates a cancellation source. DoLogin then either
 * reuses a preset Session or creates a session on the server, and OnLoginResult handles an
 * optional two-factor dialog before passing the session to the session manager. Protected helpers
 * such as NextState, InitSessionManager and Finish let subclasses continue the flow. Model and the
 * cancellation source exist only from Login until Clear, which runs in Finish and OnError, so
 * members using them need a login in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Logging;
using IxneDor.SystemEnvironment;
using GALVENO.Services;
using GALVENO.Services.Execution;
using GALVENO.Services.SystemEnvironment;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.SessionManagement;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.Services.Localization;

namespace SolnoTix.UI.Business.SessionManagement
{
	public abstract class LoginFlowManagerBase : ILoginFlowManager
	{
		/// <summary>
		/// Message logged with each login failure, at the level LogException picks.
		/// </summary>
		internal const string FailLoginText = "Fail login";

		/// <summary>
		/// Steps passed so far; it starts at -1 so that the first NextState call reports 0 percent.
		/// </summary>
		private int _processedRequestCount;
		private CancellationTokenSource _cancellationTokenSource;
		private readonly IEnvironmentService _environmentService;
		private readonly IBrandedApplication _application;
		private readonly ITraderLocalizationRegistry _localizationRegistry;
		private readonly ILogger _logger;

		protected ITaskRunner TaskRunner { get; }
		protected IInteractionService InteractionService { get; }
		private ISessionService SessionService { get; }

		protected string UserName => Model.UserName;
		protected string Password => Model.Password;
		protected ILoginModel Model { get; set; }

		protected IServiceLocator Container { get; }
		protected ITradingApiService TradingApi { get; }
		protected ISessionManager SessionManager { get; }

		protected CancellationToken CancellationToken => _cancellationTokenSource.Token;
		protected ISession SessionInfo { get; }
		protected IKpiLoginService KpiService { get; }
		protected virtual int StepsCount => 2;

		/// <summary>
		/// Rounded up: with two steps, counts 0, 1 and 2 give 0, 50 and 100; with three steps, a
		/// count of 1 gives ceil(33.3) = 34.
		/// </summary>
		private int PercentCompleted => (int) Math.Ceiling(100.0 * _processedRequestCount / StepsCount);

		/// <summary>
		/// When set before Login, this session id is used as is and no logon request is sent.
		/// </summary>
		public string Session { get; set; }

		protected LoginFlowManagerBase(ISessionManager sessionManager, IServiceLocator container, ILogger logger, ITradingApiService tradingApiClient, ISessionService sessionService, ITraderLocalizationRegistry traderLocalizationRegistry, IBrandedApplication application, ITaskRunner taskRunner, IInteractionService interactionService, IEnvironmentService environmentService, ISession session, IKpiLoginService kpiService)
		{
			SessionManager = sessionManager;
			Container = container;
			_logger = logger;
			TradingApi = tradingApiClient;
			SessionService = sessionService;
			_localizationRegistry = traderLocalizationRegistry;
			_application = application;
			TaskRunner = taskRunner;
			InteractionService = interactionService;
			_environmentService = environmentService;
			SessionInfo = session;
			KpiService = kpiService;
		}

		public void Login(ILoginModel model)
		{
			Model = model;
			_processedRequestCount = -1;
			_cancellationTokenSource = new CancellationTokenSource();
			DoLogin();
		}

		public virtual bool Logout(bool isSilent = false)
		{
			Reset();
			_environmentService.GarbageCollect();

			return true;
		}

		public void Cancel()
		{
			// Needs a login in progress: after Clear the source is null.
			_cancellationTokenSource.Cancel();
		}

		protected void Log(string message)
		{
			_logger.Info(message);
		}

		/// <summary>
		/// async void, so callers of Login cannot await it; exceptions from the server call reach
		/// OnError instead of the caller.
		/// </summary>
		protected virtual async void DoLogin()
		{
			Model.IsEnabled = false;

			// Advances to step 0; true means the model asked to abort, and StateChange has already
			// reset the session.
			if(NextState(LoginState.LoginInProcess))
			{
				return;
			}

			Log("Start login " + UserName);

			if(!string.IsNullOrEmpty(Session))
			{
				OnLoginResult(new ApiLogOnResponseDTO {Session = Session});
				return;
			}

			try
			{
				var createSessionRequest = new LogOnRequestDTO
				{
					Password = Password,
					UserName = UserName,
					AppKey = _application.Configuration.AppKey,
					AppComments = GetOsVersion(),
					AppVersion = _application.Version.Revision.ToString()
				};

				var createSessionTask = SessionService.CreateSession(createSessionRequest);

				// Waits with the login's token; IsLoginCanceled then aborts if Cancel was called
				// meanwhile. The task has completed by the time Result is read, so reading it does
				// not block.
				await TaskRunner.WhenAll(CancellationToken, createSessionTask);

				if (IsLoginCanceled())
				{
					return;
				}

				OnLoginResult(createSessionTask.Result);

				Log("Send login request");
			}
			catch (Exception e)
			{
				OnError(e);
			}
		}

		protected void OnError(ErrorDTO errorDTO)
		{
			OnError(new Exception(errorDTO.ErrorMessage));
		}

		protected virtual void OnLoginResult(ApiLogOnResponseDTO response)
		{
			if (response.Is2FaEnabled)
			{
				// KPI measurement is paused while the user answers the dialog and resumed only on
				// success.
				KpiService.Pause();

				IEnumerable<IxneDor.Core.NameValuePair<int>> contacts;

				// Contact methods are offered ordered by category, each as its display value
				// paired with its contact id.
				if (!response.Additional2FaMethods.IsEmpty())
				{
					contacts = response.Additional2FaMethods
						.OrderBy(e => e.ContactCategoryId)
						.Select(e => new IxneDor.Core.NameValuePair<int>(e.Value, e.ContactId));
				}
				else
				{
					contacts = Enumerable.Empty<IxneDor.Core.NameValuePair<int>>();
				}

				var token = response.TwoFaToken;
				var dialog = InteractionService.ShowDialogEx<TwoFactorAuthenticationView, TwoFactorAuthenticationViewModel>(m => m.Init(token, contacts));
				// A false or null dialog result aborts the flow and clears the session manager.
				if (!dialog.DialogResult.GetValueOrDefault())
				{
					Abort();
					SessionManager.Reset();
					return;
				}

				// The dialog's logon response, carrying the session it obtained, replaces the
				// first one.
				response = dialog.LogonResponse;

				KpiService.Continue();
			}

			SessionManager.Login(UserName, response.Session);

			Log("Login success");
		}

		/// <summary>
		/// async void: when a server session is deleted, the caller resumes at the await and
		/// SessionManager.Reset runs only after the delete ends; otherwise the whole method runs
		/// synchronously.
		/// </summary>
		protected virtual async void Reset()
		{
			Log("Reset login process");

			Log("Unsubscribe Streamers");

			try
			{
				// Only a logout in progress deletes the server session; delete errors are logged
				// and do not stop the local reset.
				if (SessionInfo.Status == SessionStatus.LogoutInProgress)
				{
					await SessionService.DeleteSession(SessionInfo.LogOnUserName, SessionInfo.SessionId);
				}
			}
			catch (Exception e)
			{
				LogException(e);
			}

			SessionManager.Reset();
		}

		/// <summary>
		/// Needs Model; rewinding the counter makes a later NextState start at 0 again.
		/// </summary>
		protected void Abort()
		{
			Log("Abort login process");
			_processedRequestCount = -1;
			Model.Abort();
			Reset();
		}

		protected async Task InitSessionManager()
		{
			var getClientAndTradingAccountTask = TradingApi.TradingApiV2.GetClientAndTradingAccount();
			await TaskRunner.WhenAll(CancellationToken, getClientAndTradingAccountTask);

			if (_cancellationTokenSource.IsCancellationRequested)
			{
				return;
			}

			// A null result or list gives 0; a non-null list is read at index 0, so it must hold
			// at least one account.
			SessionManager.SetClientAccountId(getClientAndTradingAccountTask?.Result?.ClientAccounts?[0]?.ClientAccountId ?? 0);

			// With ConfigureAwait(false), the remaining session manager calls may run off the
			// calling thread.
			var systemMessages = await TradingApi.GetServerSettings(
				getClientAndTradingAccountTask?.Result?.ClientAccounts?[0]?.AccountOperatorId ?? 0,
				_localizationRegistry.CurrentProvider.CultureId).ConfigureAwait(false);

			SessionManager.ApplyServerSettings(systemMessages.TranslationKeyValuePairs.Cast<IxneDor.Core.INameValuePair<string>>().ToArray());

			if (getClientAndTradingAccountTask?.Result != null)
			{
				var accountInfo = new AccountInformationResponseDTO(getClientAndTradingAccountTask.Result);

				SessionManager.SetUserType(accountInfo.AccountType);
				SessionManager.LogonClientAccount = accountInfo;
			}
		}

		protected Task<SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO> GetClientAccountMargin()
		{
			return TradingApi.TradingApiV2.GetClientAccountMargin();
		}

		protected virtual void Finish()
		{
			// Reports 100 percent; only if the model does not abort is the session marked
			// LoggedIn, and the flow is cleared either way.
			var isFinished = StateChange(100, LoginState.LoginCompleted);

			if (!isFinished)
			{
				SessionManager.Status = SessionStatus.LoggedIn;
			}

			Log("Finish login flow");
			Clear();
		}

		protected void OnError(Exception ex)
		{
			LogException(ex);
			Reset();
			// Model is null if Clear already ran, and then the model is not told about the error.
			Model?.OnError(ex);
			Clear();
		}

		protected bool IsLoginCanceled()
		{
			if (_cancellationTokenSource.IsCancellationRequested)
			{
				Abort();
			}

			return _cancellationTokenSource.IsCancellationRequested;
		}

		protected bool NextState(LoginState state)
		{
			_processedRequestCount++;
			return StateChange(PercentCompleted, state);
		}

		/// <summary>
		/// A true return from OnStateChanged means abort, and the session is reset before the
		/// caller sees it.
		/// </summary>
		protected bool StateChange(int percentage, LoginState state)
		{
			var abort = Model.OnStateChanged(percentage, state);

			if(abort)
			{
				Reset();
			}

			return abort;
		}

		private void LogException(Exception exception)
		{
			// Wrong credentials are logged as info, server errors as warnings, and anything else
			// as an error.
			if(exception.Is<WrongCredentialsException>())
			{
				_logger.Info(FailLoginText, exception);
			}
			else if(exception.IsServerException())
			{
				_logger.Warning(FailLoginText, exception);
			}
			else
			{
				_logger.Error(FailLoginText, exception);
			}
		}

		/// <summary>
		/// Ends the flow; Login must run again before Cancel, CancellationToken or Model are used.
		/// </summary>
		private void Clear()
		{
			_cancellationTokenSource?.Dispose();
			_cancellationTokenSource = null;
			Model = null;
		}

		private static string GetOsVersion()
		{
			return EnvironmentInfo.GetCurrent().OSVersion.Name;
		}
	}
}
