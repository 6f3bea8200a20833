using System.Collections.ObjectModel;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.UI.Business.Sound;

namespace SolnoTix.UI.ViewModels
{
	public class SoundPickerViewModel : ObjectBase
	{
		#region Fields

		/// <summary>
		///		Allows determine whether the auxilary sound file was added
		/// </summary>
		private bool _isAuxSoundWasAdded = false;

		/// <summary>
		///		Speification of sounds path
		/// </summary>
		private const string SoundsPath = "Sounds";

		/// <summary>
		///		Sound service used to play and stop sounds
		/// </summary>
		private readonly ISoundService _soundService;

		/// <summary>
		///		Interaction service
		/// </summary>
		private readonly IInteractionService _interactionService;

		/// <summary>
		///		Play command
		/// </summary>
		private DelegateCommandEx _playCommand;

		/// <summary>
		///		Playing sound file path
		/// </summary>
		private string _soundFilePath = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		///		Play sound command
		/// </summary>
		public DelegateCommandEx PlayCommand
		{
			get { return _playCommand; }
			private set
			{
				_playCommand = value;
			}
		}

		/// <summary>
		///		Stop sound command
		/// </summary>
		public DelegateCommandEx StopCommand { get; private set; }

		/// <summary>
		///		Open file command
		/// </summary>
		public DelegateCommandEx OpenCommand { get; private set; }

		/// <summary>
		///		Collection of default sounds
		/// </summary>
		public ObservableCollection<string> Sounds { get; private set; }

		/// <summary>
		///		Playing sound file path
		/// </summary>
		public string SoundFilePath
		{
			get { return _soundFilePath; }
			set
			{
				// The path is added to Sounds before it is stored, so a bound selection finds a
				// matching item; null is treated as empty, which is already listed.
				AddSoundFilePath(value ?? string.Empty);
				Set(ref _soundFilePath, value);
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		///		Instantiates instance of <see cref="SoundPickerViewModel"/>
		/// </summary>
		public SoundPickerViewModel(ISoundService soundService, IInteractionService interactionService, IFileSystem fileSystem)
		{
			_soundService = soundService;
			_interactionService = interactionService;

			// The leading empty entry stands for "no sound", so the list always has an item that
			// disables play and stop.
			Sounds = new ObservableCollection<string>
			{
				string.Empty
			};
			// The relative path resolves against the current directory; if the folder is missing,
			// only the empty entry is listed.
			if (fileSystem.Directory.Exists(SoundsPath))
			{
				fileSystem.Directory
						  .GetFiles(SoundsPath)
						  .ForEach(x => Sounds.Add(x));
			}

			PlayCommand = new DelegateCommandEx(OnPlayCommand, IsSoundFilePathNotEmpty);
			StopCommand = new DelegateCommandEx(OnStopCommand, IsSoundFilePathNotEmpty);
			OpenCommand = new DelegateCommandEx(OnOpenSoundFile);
		}

		#endregion

		#region Methods

		/// <summary>
		///		Determines whether the <see cref="SoundFilePath"/> value is not empty
		/// </summary>
		private bool IsSoundFilePathNotEmpty()
		{
			return !string.IsNullOrWhiteSpace(SoundFilePath);
		}

		/// <summary>
		///		Raised when user pressed stop button
		/// </summary>
		private void OnStopCommand()
		{
			_soundService.Stop();
		}

		/// <summary>
		///		Raised when user pressed play button
		/// </summary>
		private void OnPlayCommand()
		{
			_soundService.Play(SoundFilePath, false);
		}

		/// <summary>
		///		Raised on open sound file
		/// </summary>
		private void OnOpenSoundFile()
		{
			_interactionService
				.ShowOpenDialog(p =>
				{
					SoundFilePath = p;
					PlayCommand.RaiseCanExecuteChanged();
					StopCommand.RaiseCanExecuteChanged();
				}, ".wav", "Wav files|*.wav");
		}

		/// <summary>
		///		Sets the playing sound file path by path
		/// </summary>
		public void SetSelectedSoundByPath(string path)
		{
			SoundFilePath = AddSoundFilePath(path);
			
			// Assigning SoundFilePath does not refresh the commands' enabled state, so it is
			// raised here.
			PlayCommand.RaiseCanExecuteChanged();
			StopCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		///		Adds custom sound file path
		/// </summary>
		private string AddSoundFilePath(string path)
		{
			// Paths match by exact, case-sensitive string comparison.
			var result = Sounds.FirstOrDefault(item => item == path);
			if (result == null)
			{
				result = path;
				// Only one custom path is kept; it is always the last entry, so a new one replaces
				// it.
				if (_isAuxSoundWasAdded)
				{
					// Moves the selection to the empty entry before its item is removed; this
					// re-enters the setter with an empty path, which is found at once and ends
					// there.
					SoundFilePath = string.Empty;
					Sounds.RemoveAt(Sounds.Count - 1);
				}
				Sounds.Add(result);
				_isAuxSoundWasAdded = true;
			}
			return result;
		}

		#endregion
	}
}
