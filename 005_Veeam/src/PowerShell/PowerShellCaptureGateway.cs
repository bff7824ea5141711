/*
 * Wraps each named collection phase so its string array result can be recorded to, or replayed
 * from, a capture store under a tag built from the phase name. ExecutePhase runs the phase
 * directly when capture is off. Otherwise it calls Initialize once, which checks the path, may
 * take the capture name from a playback file, moves aside an existing capture database and
 * configures the capture utility. Then ExecuteCapturedMethod returns a stored result or runs the
 * phase and stores what it returns. _effectiveCaptureName is set in Initialize and read by every
 * later lookup, so Initialize must run before ExecuteCapturedMethod.
 */
using System;
using System.IO;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
	// All PowerShell collection phase results are captured per phase tag.
	// Playback mode returns the stored result immediately without running the phase.
	// Capture mode runs the phase and stores the result for future playback.
	internal sealed class PowerShellCaptureGateway
	{
		/// <summary>
		/// Used when the caller passes a null, empty or whitespace name.
		/// </summary>
		internal const string DefaultCaptureName = "VeeamPowerShellCollector";

		private readonly Selrifen.Capture.Capture _captureMode;
		private readonly string _captureDirectory;
		private readonly string _captureName;
		/// <summary>
		/// Starts as _captureName. Initialize replaces it with the file name when a playback path
		/// names an existing file, and the value then selects both the capture and the .db file
		/// name.
		/// </summary>
		private string _effectiveCaptureName;
		/// <summary>
		/// Set only as the last step of Initialize, so a validation throw leaves it false and the
		/// next phase runs the checks again.
		/// </summary>
		private bool _initialized;

		internal PowerShellCaptureGateway(Selrifen.Capture.Capture captureMode, string captureDirectory, string captureName = DefaultCaptureName)
		{
			_captureMode = captureMode;
			_captureDirectory = captureDirectory;
			_captureName = string.IsNullOrWhiteSpace(captureName) ? DefaultCaptureName : captureName;
			_effectiveCaptureName = _captureName;
		}

		/// <summary>
		/// Every mode other than None goes through the capture path, including values that are
		/// neither Playback nor Capture.
		/// </summary>
		internal bool IsEnabled => _captureMode != Selrifen.Capture.Capture.None;

		internal bool IsPlayback => _captureMode == Selrifen.Capture.Capture.Playback;

		internal string ModeName
		{
			get
			{
				// Enum.GetName returns null for a value that is not defined in the enum, so the
				// numeric text is used instead.
				string name = Enum.GetName(typeof(Selrifen.Capture.Capture), _captureMode);
				return name ?? _captureMode.ToString();
			}
		}

		internal string[] ExecutePhase(string phase, Func<string[]> liveCall)
		{
			if (!IsEnabled)
			{
				// With capture off, liveCall's result is returned as it is, even when it is null.
				Logger.LogDomInfo("Veeam PS capture: phase '{0}' executing live. Mode={1}.", phase, ModeName);
				return liveCall();
			}

			Initialize();
			// On the captured path a null live result becomes an empty array, so serialization
			// always receives a value.
			return ExecuteCapturedMethod(
				() => liveCall() ?? Array.Empty<string>(),
				BuildPhaseTag(phase));
		}

		private T ExecuteCapturedMethod<T>(Func<T> liveCall, string tag)
		{
			CaptureUtil capture = CaptureUtil.Get(_effectiveCaptureName);
			// Checked before the mode is looked at, so a stored entry is returned without running
			// liveCall whenever the capture reports one for the tag.
			if (capture.PlayingBack(tag))
			{
				Logger.LogDomInfo("Veeam PS capture: playback hit for tag '{0}' in capture '{1}'.", tag, _effectiveCaptureName);
				return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
			}

			// A playback miss throws rather than falling back to a live run.
			if (IsPlayback)
			{
				throw new InvalidOperationException(
					"Veeam PowerShell playback does not contain capture tag '" + tag +
					"' in capture '" + _effectiveCaptureName + "'.");
			}
			// Guards against mode values other than Playback and Capture that still passed
			// IsEnabled.
			if (_captureMode != Selrifen.Capture.Capture.Capture)
			{
				throw new InvalidOperationException(
					"Veeam PowerShell capture gateway is in unexpected mode '" + ModeName + "' for live phase tag '" + tag + "'.");
			}

			Logger.LogInfo("Veeam PS capture: capture miss for tag '{0}', executing live phase.", tag);

			T liveResult = liveCall();
			// The result is stored only when the capture accepts the tag. Otherwise it is returned
			// without being written.
			if (capture.Capturing(tag))
			{
				Logger.LogDomInfo("Veeam PS capture: writing tag '{0}' to capture '{1}'.", tag, _effectiveCaptureName);
				capture.WriteCapture(tag, capture.DataContractSerializeObject(liveResult));
			}

			return liveResult;
		}

		private void Initialize()
		{
			if (_initialized)
			{
				return;
			}

			// For a mode that is neither Playback nor Capture, an empty flag is passed to
			// SetCaptureFlag.
			string mode = _captureMode == Selrifen.Capture.Capture.Playback ? "playback" :
				_captureMode == Selrifen.Capture.Capture.Capture ? "capture" :
				string.Empty;

			if (string.IsNullOrWhiteSpace(_captureDirectory))
			{
				throw new InvalidOperationException("Veeam PowerShell capture path is empty.");
			}

			string captureDirectory = _captureDirectory;
			// In playback the path may name a capture file. For example, "caps/run1.db" gives the
			// directory "caps" and the capture name "run1".
			if (_captureMode == Selrifen.Capture.Capture.Playback && File.Exists(_captureDirectory))
			{
				captureDirectory = Path.GetDirectoryName(_captureDirectory);
				_effectiveCaptureName = Path.GetFileNameWithoutExtension(_captureDirectory);
			}

			// Path.GetDirectoryName can return null, for example for a root path, so both null and
			// a missing directory end here.
			if (string.IsNullOrWhiteSpace(captureDirectory) || !Directory.Exists(captureDirectory))
			{
				throw new DirectoryNotFoundException("Veeam PowerShell capture directory was not found: '" + captureDirectory + "'.");
			}

			// Runs before the capture utility is pointed at the directory, so an existing database
			// is moved aside before any write.
			RotateCaptureFileIfNeeded(captureDirectory);

			Logger.LogDomInfo("Veeam PS: capture/playback mode '{0}' using directory '{1}' and capture '{2}'.", mode, captureDirectory, _effectiveCaptureName);
			CaptureUtil.SetPluginVersion("Veeam PowerShell", "26E34708");
			CaptureUtil.SetCaptureDirectory(captureDirectory);
			CaptureUtil.SetCaptureFlag(mode);
			CaptureUtil.Get(_effectiveCaptureName).GroupWritesInTransactions(true);
			// Marked only after every configuration call has succeeded.
			_initialized = true;
		}

		/// <summary>
		/// Acts only in Capture mode. name.db becomes name.db.bak. If a .bak already exists,
		/// File.Replace moves the current .db into .bak and saves the previous .bak as .old.bak,
		/// and it passes true to ignore metadata merge errors.
		/// </summary>
		private void RotateCaptureFileIfNeeded(string captureDirectory)
		{
			if (_captureMode != Selrifen.Capture.Capture.Capture)
			{
				return;
			}

			string origFile = Path.Combine(captureDirectory, _effectiveCaptureName + ".db");
			string bakFile = origFile + ".bak";
			string oldBakFile = origFile + ".old.bak";
			try
			{
				if (File.Exists(origFile))
				{
					Logger.LogInfo("Veeam PS capture: file '{0}' already exists. Renaming to bak file.", origFile);
					if (File.Exists(bakFile))
					{
						File.Replace(origFile, bakFile, oldBakFile, true);
					}
					else
					{
						File.Move(origFile, bakFile);
					}
				}
			}
			catch (IOException ex)
			{
				Logger.LogError(
					"Veeam PS capture: failed to rotate capture file '{0}' to '{1}' (old bak '{2}'). Continuing without rotation. Error: {3}",
					origFile, bakFile, oldBakFile, ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				Logger.LogError(
					"Veeam PS capture: access denied while rotating capture file '{0}' to '{1}' (old bak '{2}'). Continuing without rotation. Error: {3}",
					origFile, bakFile, oldBakFile, ex.Message);
			}
			catch (Exception ex)
			{
				Logger.LogError(
					"Veeam PS capture: unexpected error while rotating capture file '{0}' to '{1}' (old bak '{2}'). Continuing without rotation. Error: {3}",
					origFile, bakFile, oldBakFile, ex.Message);
			}
		}

		/// <summary>
		/// For example, " connect " gives "PowerShell.connect". Every null or blank phase shares
		/// the tag "PowerShell.unknown".
		/// </summary>
		private static string BuildPhaseTag(string phase)
		{
			return "PowerShell." + (string.IsNullOrWhiteSpace(phase) ? "unknown" : phase.Trim());
		}
	}
}
