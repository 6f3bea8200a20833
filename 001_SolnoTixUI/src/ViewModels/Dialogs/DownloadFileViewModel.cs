/*
 * Downloads one file from a URL to a local path in a dialog and reports progress and the outcome.
 * Start stores both paths, deletes any file already at the destination, and begins an asynchronous
 * WebClient download. Progress events are passed to the dispatcher to update Percentage. On
 * completion the dialog either sets DialogResult or, after an error and the user's confirmation,
 * restarts with the same URL and destination. OnClose detaches the handlers, cancels and disposes
 * the client, and sets the field to null.
 */
using System;
using System.ComponentModel;
using System.Net;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using IDispatcher = GALVENO.Services.IDispatcher;
using WebClient = System.Net.WebClient;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	public class DownloadFileViewModel : DialogViewModel
	{
		private readonly ILogger _logger;
		private readonly IInteractionService _interactionService;
		private string _fileUrl;
		private string _fileDestination;
		private readonly IDispatcher _dispatcher;


		/// <summary>
		/// One client per dialog, created with the instance. Its handlers are attached in the
		/// constructor and removed in OnClose.
		/// </summary>
		private WebClient _client = new WebClient();
		private int _percentage;
		private string _text;

		public int Percentage
		{
			get { return _percentage; }
			set { Set(ref _percentage, value); }
		}

		public string Text
		{
			get { return _text; }
			set { Set(ref _text, value); }
		}

		public override ViewType ViewType { get { return DialogViews.DownloadFile; }}

		public DownloadFileViewModel(ILocalizationRegistry localizationRegistry, IDispatcher dispatcher, IInteractionService interactionService, ILogger logger)
			:base(localizationRegistry)
		{
			_dispatcher = dispatcher;
			_interactionService = interactionService;
			_logger = logger;
			_client.DownloadProgressChanged += OnDownloadProgressChanged;
			_client.DownloadFileCompleted += OnDownloadFileCompleted;
		}

		public override void OnClose()
		{
			base.OnClose();
			if (_client != null)
			{
				// Handlers are removed before CancelAsync, so the completion raised by cancelling
				// no longer reaches OnDownloadFileCompleted.
				_client.DownloadProgressChanged -= OnDownloadProgressChanged;
				_client.DownloadFileCompleted -= OnDownloadFileCompleted;
				_client.CancelAsync();
				_client.Dispose();
				_client = null;
			}
		}

		public void Start(string fileUrl, string fileDestination)
		{
			_fileUrl = fileUrl;
			_fileDestination = fileDestination;
			Start();
		}

		private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				_logger.Warning("Error ocured download file {0} \n {1}", _fileUrl, e.Error);
				// The partial file is deleted before asking the user, whether or not a retry
				// follows.
				ClearDestinationFile();
				if (_interactionService.ShowConfirmationBoxForText(GetString("DownloadFileViewModel_RetryConfirmation", e.Error.Message)))
				{
					// A retry returns early, so DialogResult is left unset until the new attempt
					// completes.
					Start();
					return;
				}
			}
			// True after success. False when an error occurred and the user declined the retry.
			DialogResult = e.Error == null;
		}

		private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// Progress events can arrive off the UI thread, so Percentage is set through the
			// dispatcher.
			_dispatcher.BeginInvoke(() => { Percentage = e.ProgressPercentage; });
		}

		private void Start()
		{
			ClearDestinationFile();
			// new Uri throws for a malformed URL string before any download starts.
			_client.DownloadFileAsync(new Uri(_fileUrl), _fileDestination);
		}

		private void ClearDestinationFile()
		{
			try
			{
				if (System.IO.File.Exists(_fileDestination))
				{
					System.IO.File.Delete(_fileDestination);
				}
			}
			catch (Exception ex)
			{
				// A failed delete is only logged, and the download still proceeds.
				_logger.Warning("Error clear file {0} \n {1}", _fileDestination, ex);
			}
		}
	}
}
