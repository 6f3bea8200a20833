/*
 * Handles the second step of a log-on. The user picks a contact method, the trading API sends a
 * code to it, and the code the user enters is verified against the token. Init supplies the token
 * and the contact methods. Changing ContactId requests a code and disables the methods and submit
 * until the request finishes. Submit is allowed only when Code has exactly CodeLength characters
 * and no request is running. On success the response is copied into LogonResponse and DialogResult
 * becomes true. On failure, the server error code decides between a retry with the code cleared, a
 * suspended-account result, or a logged error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	public class TwoFactorAuthenticationViewModel : AdvancedAsyncDialogViewModel
	{
		/// <summary>
		/// Only the length is checked. The characters are not checked to be digits.
		/// </summary>
		internal const int CodeLength = 6;
		/// <summary>
		/// Server error codes matched in the catch block of OnSubmitCommand.
		/// </summary>
		internal const int CodeNotValidErrorCode = 4002;
		internal const int SuspendedAccountErrorCode = 4020;
		private const string DialogTitleKey = "TwoFactorAuthentication_TwoFactorAuthentication";
		internal const string AuthenticationCodeSentKey = "TwoFactorAuthentication_AuthenticatioCodeSent";
		internal const string AuthenticationCodeSendingErrorKey = "TwoFactorAuthentication_AuthenticatioCodeSendingError";
		internal const string AuthenticationCodeNotValidKey = "TwoFactorAuthentication_AuthenticationCodeNotValid";
		internal const string SuspendedAccountKey = "TwoFactorAuthentication_SuspendedAccount";

		private readonly ITradingApiService _tradingApiService;
		private readonly IInteractionService _interactionService;
		private string _token;
		private int _contactId;
		private string _codeStatusMessage;
		private bool _isContactMethodsEnabled;
		private string _code;

		/// <summary>
		/// Created once in the constructor. Init appends to it rather than replacing it.
		/// </summary>
		public List<NameValuePair<int>> ContactMethods { get; }

		public int ContactId
		{
			get { return _contactId; }
			set
			{
				// Set is given OnContactIdChanged as a callback, so choosing a method starts a
				// code request.
				Set(ref _contactId, value, OnContactIdChanged);
			}
		}

		public string CodeStatusMessage
		{
			get { return _codeStatusMessage; }
			set { Set(ref _codeStatusMessage, value); }
		}

		public bool IsContactMethodsEnabled
		{
			get { return _isContactMethodsEnabled; }
			set { Set(ref _isContactMethodsEnabled, value); }
		}

		/// <summary>
		/// Filled only after the code is verified successfully.
		/// </summary>
		public Services.DataObjects.Responses.ApiLogOnResponseDTO LogonResponse { get; internal set; }

		public string Code
		{
			get { return _code; }
			set
			{
				Set(ref _code, value, OnCodeChanged);
			}
		}

		protected override string KeyTitle => DialogTitleKey;

		#region Init

		public TwoFactorAuthenticationViewModel(ITradingApiService tradingApiService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IInteractionService interactionService) : base(localizationRegistry, eventAggregator)
		{
			_tradingApiService = tradingApiService;
			_interactionService = interactionService;

			DialogMinWidth = 250;
			ContactMethods = new List<NameValuePair<int>>();
			// Starts enabled so the user can pick a method before any request has been made.
			IsContactMethodsEnabled = true;
		}

		public void Init(string token, IEnumerable<NameValuePair<int>> contactMethods)
		{
			_token = token;
			ContactMethods.AddRange(contactMethods);
		}
		#endregion

		#region Codes
		private void OnCodeChanged()
		{
			SubmitCommand.RaiseCanExecuteChanged();
		}

		private async void OnContactIdChanged()
		{
			// A ContactId of 0 is treated as no method chosen, so no code is requested.
			if (ContactId == 0)
				return;

			// Disabling the methods blocks both choosing a method and submitting, because
			// CanSubmitCommand also requires IsContactMethodsEnabled.
			IsContactMethodsEnabled = false;
			SubmitCommand.RaiseCanExecuteChanged();

			try
			{
				await _tradingApiService.Get2FaCode(_token, ContactId);
				CodeStatusMessage = GetString(AuthenticationCodeSentKey);
			}
			catch (Exception e)
			{
				// A failed request is logged and reported through CodeStatusMessage instead of
				// being thrown.
				Logger.Warning(e);
				CodeStatusMessage = GetString(AuthenticationCodeSendingErrorKey);
			}
			finally
			{
				// Runs whether or not sending succeeded, so the user can choose a method again.
				IsContactMethodsEnabled = true;
				SubmitCommand.RaiseCanExecuteChanged();
			}
		}
		#endregion

		protected override async Task OnSubmitCommand()
		{
			try
			{
				// Uses the token given to Init together with the code currently typed.
				var response = await _tradingApiService.VerifyAuthCode(_token, Code);

				// The response's fields are copied one by one into a new DTO that the caller can
				// read after the dialog closes.
				LogonResponse = new Services.DataObjects.Responses.ApiLogOnResponseDTO()
				{
					Additional2FaMethods = response.Additional2FaMethods,
					AdditionalInfo = response.AdditionalInfo,
					AllowedAccountOperator = response.AllowedAccountOperator,
					Is2FaEnabled = response.Is2FaEnabled,
					PasswordChangeRequired = response.PasswordChangeRequired,
					Session = response.Session,
					StatusCode = response.StatusCode,
					TwoFaToken = response.TwoFaToken,
					UserType = response.UserType
				};

				DialogResult = true;
			}
			catch (Exception ex)
			{
				// The error code is read from the inner exception. With no inner exception or no
				// DTO, eDto is null and the default branch runs.
				var eDto = ex.InnerException?.ToErrorDTO();
				switch (eDto?.ErrorCode)
				{
					case CodeNotValidErrorCode:
						Logger.Warning(ex);
						_interactionService.ShowErrorBox(GetString(AuthenticationCodeNotValidKey));
						// For error 4002, clearing Code makes its length 0, so submit stays
						// disabled until a new six-character code is entered.
						Code = null;
						DialogResult = null;
						break;
					case SuspendedAccountErrorCode:
						Logger.Warning(ex);
						_interactionService.ShowErrorBox(GetString(SuspendedAccountKey));
						// A suspended account gives false, unlike the null set for an invalid code
						// or an unknown error.
						DialogResult = false;
						break;
					default:
						Logger.Error(ex);
						DialogResult = null;
						break;
				}
			}
		}

		protected override bool CanSubmitCommand()
		{
			// For example, "12345" has length 5, which is not 6, so submit is refused. A null code
			// counts as length 0.
			return base.CanSubmitCommand() && (Code?.Length ?? 0) == CodeLength && IsContactMethodsEnabled;
		}
	}
}
