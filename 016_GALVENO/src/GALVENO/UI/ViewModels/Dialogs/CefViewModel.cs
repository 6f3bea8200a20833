/*
 * Embeds the main window of an external browser process inside a WPF dialog. StartProcess launches
 * the executable with the URL, Initialize stores the process and title, and SetHolder supplies the
 * ContentControl that will receive the window. OnLoad waits on a background thread for the
 * process's main window, removes its frame and marks it as a child window, then goes back to the
 * dispatcher to wrap it in a WindowHost inside the holder. OnClose asks the window to close, and a
 * background step waits, kills the process if needed and disposes it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Core;
using GALVENO.UI.Extensions;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using Prism.Events;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;

namespace GALVENO.UI.ViewModels.Dialogs
{
	public class CefViewModel : DialogViewModel
	{
		/// <summary>
		/// Executable launched by StartProcess; the URL and optional flag are passed as its
		/// command-line arguments.
		/// </summary>
		private const string WebBrowserFileName = "RenleFen.Shell.exe";

		/// <summary>
		/// Win32 window style bits: caption and thick frame are cleared, and the child bit is set,
		/// before the window is embedded.
		/// </summary>
		private const int WsCaption = 0x00C00000;
		private const int WsThickFrame = 0x00040000;
		private const int WsChild = 0x40000000;

		private readonly ILogger _logger;
		private readonly IDispatcher _dispatcher;
		/// <summary>
		/// Shared between the UI thread and the background StartCef/CloseCef calls; CloseCef sets
		/// it to null when it finishes.
		/// </summary>
		private Process _process;

		private ContentControl _holder;

		/// <summary>
		/// Becomes true only after InitializeHolder has put the browser window into the holder.
		/// </summary>
		public bool IsCefInitialized
		{
			get { return _isCefInitialized; }
			private set
			{ 
				Set(ref _isCefInitialized, value); 
			}
		}

		private bool _isCefInitialized;

		public CefViewModel(
			ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator,
			ILogger logger,
			IDispatcher dispatcher,
			IApplication application)
			: base(localizationRegistry, eventAggregator)
		{
			_logger = logger;
			_dispatcher = dispatcher;

			IsModal = false;
			SizeToContent = false;
			// These sizes remain only if ComputePosition throws; otherwise it overwrites them.
			DialogWidth = 1080;
			DialogHeight = 768;

			ComputePosition(application.MainWindow);
		}

		public void SetHolder(ContentControl control)
		{
			_holder = control;
		}

		public void Initialize(Process process, string url, string title)
		{
			_process = process;
			// A null title falls back to the URL text.
			this.Title = title ?? url;
		}

		public static Process StartProcess(ILogger logger, string url, bool isBackEnabled = false)
		{
			logger.Info("Opening url:" + GetUrlString(logger, url));
			// Embedded quotes become %22 so the URL stays one quoted argument, e.g. a"b is passed
			// as "a%22b"; a null URL becomes "".
			var arg = "\"" + (url ?? string.Empty).Replace("\"", "%22") + "\"";
			if (isBackEnabled)
				arg += " \"enableback\"";
			var process = new Process
			{
				StartInfo = new ProcessStartInfo(WebBrowserFileName)
				{
					Arguments = arg,
					WindowStyle = ProcessWindowStyle.Minimized
				}
			};
			try
			{
				process.Start();
			}
			catch (Exception startException)
			{
				logger.Error("WebBrowser start failure", startException);
				// Start failures are logged and reported as null rather than thrown.
				return null;
			}

			return process;
		}

		public override void OnLoad()
		{
			base.OnLoad();
			// StartCef blocks in WaitForInputIdle and sleeps, so it runs on a pool thread through
			// delegate BeginInvoke instead of the UI thread.
			new Action(StartCef).BeginInvoke(null, null);
		}

		public override void OnClose()
		{
			base.OnClose();

			_logger.Trace("CefView.OnWindowClosed");

			if (_process == null)
			{
				_logger.Trace("CefView.OnWindowClosed::_process=null");
				return;
			}

			_process.CloseMainWindow();
			// Waiting for exit happens off the UI thread so that closing the dialog does not block
			// for up to five seconds.
			new Action(CloseCef).BeginInvoke(null, null);
		}

		private static string GetUrlString(ILogger logger, string url)
		{
			try
			{
				// URL text that UriBuilder cannot parse is logged and returned unchanged, so the
				// caller still gets something to log.
				return new UriBuilder(url).ToString();
			}
			catch (UriFormatException exception)
			{
				logger.Error("Show Url Exception", exception);
				return url;
			}
		}

		private void ComputePosition(Window window)
		{
			try
			{
				// A 1000×700 main window gives 800×560 unless the UiHelper minimums are larger. If
				// either size exceeds the window's own size, the dialog is centred in the screen's
				// working area instead of the window bounds.
				var width = Math.Max(window.ActualWidth * 0.8, UiHelper.MiddleDialogWidth);
				var height = Math.Max(window.ActualHeight * 0.8, UiHelper.DialogHeight);
				var isBig = width > window.ActualWidth || height > window.ActualHeight;
				var workingArea = isBig
					? WpfScreen.GetScreenFrom(window).WorkingArea
					: window.GetScreenBounds();

				Point point = workingArea.GetCenterPosition(width, height);

				DialogWidth = width;
				DialogHeight = height;
				DialogTop = point.Y;
				DialogLeft = point.X;
			}
			catch (Exception exception)
			{
				_logger.Error("WebBrowser Compute Position failure", exception);
			}
		}

		private void StartCef()
		{
			_logger.Trace("CefView.StartCef");
			if (_process == null)
			{
				_logger.Trace("CefView.StartCef::_process=null");
				return;
			}

			try
			{
				// Even after the process is input-idle, MainWindowHandle can still be invalid, so
				// the loop below polls for it.
				_process.WaitForInputIdle();

				var hwnd = new Hwnd(_process.MainWindowHandle);
				int retries = 1; // Finish trying after a few seconds
				while (hwnd.IsInvalid)
				{
					// The loop sleeps 100 ms per pass for up to 100 passes, about ten seconds,
					// before giving up.
					if (retries > 100)
					{
						_logger.Error("WebBrowser start failure: main window handle is unavailable");
						return;
					}
					Thread.Sleep(100);
					Thread.Yield();
					// CloseCef can clear _process on another thread while this loop waits.
					if (_process == null)
					{
						_logger.Error("WebBrowser start failure: process is unavailable");
						return;
					}
					hwnd = new Hwnd(_process.MainWindowHandle);
					retries++;
				}

				var style = hwnd.Style;
				// WS_CAPTION & WS_THICKFRAME - off
				style &= ~WsCaption & ~WsThickFrame;
				// WS_CHILD
				style |= WsChild;
				hwnd.Style = style;

				// The holder is a WPF control, so the embedding must run on the dispatcher thread.
				_dispatcher.BeginInvoke(new Action(InitializeHolder));
			}
			catch (Exception exception)
			{
				_logger.Error("WebBrowser start failure", exception);
			}
		}

		private void InitializeHolder()
		{
			try
			{
				// The handle is read again here because the process may have closed or been
				// cleared since StartCef ran.
				if (_process == null)
				{
					return;
				}

				var hwnd = new Hwnd(_process.MainWindowHandle);
				if (hwnd.IsInvalid)
				{
					return;
				}

				// When WPF builds the host, BuildWindowCore reparents the browser window under it.
				_holder.Content = new WindowHost
				{
					Hwnd = hwnd
				};

				IsCefInitialized = true;
			}
			catch (Exception exception)
			{
				_logger.Error("WebBrowser error InitializeHolder", exception);
			}
		}

		private void CloseCef()
		{
			_logger.Trace("CefView.CloseCef");
			// Waits up to 5000 ms after CloseMainWindow, then kills the process if it is still
			// running.
			_process.WaitForExit(5000);
			if (!_process.HasExited) _process.Kill();
			_process.Dispose();
			// Clearing the field makes any pending StartCef or InitializeHolder return early.
			_process = null;
		}

		/// <summary>
		/// Adopts an existing window instead of creating one: BuildWindowCore parents it under the
		/// WPF handle and returns it, and DestroyWindowCore disposes the wrapper.
		/// </summary>
		private class WindowHost : System.Windows.Interop.HwndHost
		{
			public Hwnd Hwnd;

			protected override HandleRef BuildWindowCore(HandleRef hwndParent)
			{
				Hwnd.SetParent(new Hwnd(hwndParent.Handle));

				return new HandleRef(this, Hwnd.DangerousGetHandle());
			}

			protected override void DestroyWindowCore(HandleRef hwnd)
			{
				Hwnd.Dispose();
				Hwnd = null;
			}
		}
	}
}
