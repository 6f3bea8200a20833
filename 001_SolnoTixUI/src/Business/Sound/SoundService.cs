/*
 * Plays sound files through an ISoundPlayer. Empty paths are always skipped, and unless the caller
 * opts out, so are all sounds while IsSoundOn is false. Paths that failed are remembered, so each
 * failure is reported once until that file plays again.
 */
using System;
using System.Media;
using System.Collections.Generic;
using IxneDor.Logging;
using GALVENO.Services.Core;

namespace SolnoTix.UI.Business.Sound
{
	public class SoundService : ServiceBase, ISoundService
	{
        private readonly ISoundPlayer _player;
        /// <summary>
        /// Paths whose last play attempt threw; a later successful play removes the path.
        /// </summary>
        private readonly List<string> _brokenFilePaths = new List<string>();

		public virtual bool IsSoundOn { get; set; }

		public SoundService(ILogger logger, ISoundPlayer player)
			: base(logger)
		{
		    _player = player;
		}

		public void Play(string filePath, bool checkIsSoundOn = true)
		{
		    if (string.IsNullOrWhiteSpace(filePath))
		    {
		        return;
		    }

		    // Passing false plays the sound even when sound is switched off.
		    if (checkIsSoundOn)
		    {
		        if (!IsSoundOn)
		        {
		            return;
		        }
		    }

		    var brokenFilePath = _brokenFilePaths.Find(p => p == filePath);

		    try
		    {
		        _player.Play(filePath);

		        if (brokenFilePath != null)
		        {
		            _brokenFilePaths.Remove(brokenFilePath);
		        }
		    }
		    catch (Exception e)
		    {
		        if (brokenFilePath == null) // log the error only once per file
		        {
		            _brokenFilePaths.Add(filePath);
		            OnError(e);
		        }
		    }
		}

		public void Stop()
		{
		    _player.Stop();
		}
	}
}
