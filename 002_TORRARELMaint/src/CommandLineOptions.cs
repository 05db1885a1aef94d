/*
 * Parses the maintenance tool's arguments into a read-only options object and rejects the whole
 * set on an unknown flag, a missing or blank value, or a value that fails its check. TryParse
 * walks the array once, and each value-taking flag advances the shared index through TryReadValue
 * to consume its value. Success requires exactly one --operation. The private constructor sets
 * defaults for the install and rollback directories, which only the matching flags replace, and
 * directory values are normalised with Path.GetFullPath after their root checks pass.
 */
using System;
using System.IO;

namespace TORRAREL.Maint
{
	public sealed class CommandLineOptions
	{
		/// <summary>
		/// InstallDirectory defaults to the app domain's base directory, and RollbackDirectory to a
		/// fixed folder under common application data that lies inside the root
		/// IsAllowedRollbackDirectory accepts.
		/// </summary>
		private CommandLineOptions()
		{
			InstallDirectory = AppDomain.CurrentDomain.BaseDirectory;
			RollbackDirectory = Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData),
				@"Watchdog\TORRAREL\Maintenance\Rollback");
		}

		public MaintenanceOperation Operation { get; private set; }
		public string ReportFile { get; private set; }
		public string InstallDirectory { get; private set; }
		public string RollbackDirectory { get; private set; }
		public string PreStagedDirectory { get; private set; }
		public string CancellationFile { get; private set; }
		public bool RequireSignedWorker { get; private set; }
		public bool AllowUnsignedTestPackage { get; private set; }

		/// <summary>
		/// On failure options stays null. Example:
		/// ["--operation","repair","--report-file","r.json"] yields Repair with ReportFile r.json,
		/// while adding a second --report-file makes the call return false.
		/// </summary>
		public static bool TryParse(string[] args, out CommandLineOptions options)
		{
			options = null;
			if (args == null) return false;
			var parsed = new CommandLineOptions();
			MaintenanceOperation? operation = null;
			for (int index = 0; index < args.Length; index++)
			{
				string arg = args[index];
				if (string.Equals(arg, "--operation", StringComparison.OrdinalIgnoreCase))
				{
					// A second --operation is rejected before its value is read.
					if (operation.HasValue || !TryReadOperation(args, ref index, out operation))
						return false;
				}
				else if (string.Equals(arg, "--report-file", StringComparison.OrdinalIgnoreCase))
				{
					string value;
					if (!TryReadUniqueValue(args, ref index, parsed.ReportFile, out value))
						return false;
					parsed.ReportFile = value;
				}
				else if (string.Equals(arg, "--install-dir", StringComparison.OrdinalIgnoreCase))
				{
					string value;
					// Unlike the once-only flags, --install-dir may repeat, and the last rooted
					// value wins; relative paths fail.
					if (!TryReadValue(args, ref index, out value) || !Path.IsPathRooted(value))
						return false;
					parsed.InstallDirectory = Path.GetFullPath(value);
				}
				else if (string.Equals(arg, "--rollback-dir", StringComparison.OrdinalIgnoreCase))
				{
					string value;
					if (!TryReadValue(args, ref index, out value) || !IsAllowedRollbackDirectory(value))
						return false;
					parsed.RollbackDirectory = Path.GetFullPath(value);
				}
				else if (string.Equals(arg, "--pre-staged-dir", StringComparison.OrdinalIgnoreCase))
				{
					string value;
					// The staged directory must resolve to a path under the current user's
					// temporary folder.
					if (!TryReadUniqueValue(args, ref index, parsed.PreStagedDirectory, out value) || !IsUnderRoot(value, Path.GetTempPath()))
						return false;
					parsed.PreStagedDirectory = Path.GetFullPath(value);
				}
				else if (string.Equals(arg, "--cancellation-file", StringComparison.OrdinalIgnoreCase))
				{
					string value;
					if (!TryReadUniqueValue(args, ref index, parsed.CancellationFile, out value))
						return false;
					// Stored exactly as given, with no rooting check or normalisation.
					parsed.CancellationFile = value;
				}
				else if (string.Equals(arg, "--require-signed-worker", StringComparison.OrdinalIgnoreCase))
				{
					// The two signing flags exclude each other, and each may appear only once.
					if (parsed.RequireSignedWorker || parsed.AllowUnsignedTestPackage) return false;
					parsed.RequireSignedWorker = true;
				}
				else if (string.Equals(arg, "--allow-unsigned-test-package", StringComparison.OrdinalIgnoreCase))
				{
					if (!SupportsUnsignedTestPackage || parsed.AllowUnsignedTestPackage || parsed.RequireSignedWorker) return false;
					parsed.AllowUnsignedTestPackage = true;
				}
				else return false;
			}
			if (!operation.HasValue) return false;
			parsed.Operation = operation.Value;
			options = parsed;
			return true;
		}

		/// <summary>
		/// Because this is constant false, --allow-unsigned-test-package always makes TryParse
		/// return false.
		/// </summary>
		internal static bool SupportsUnsignedTestPackage => false;

		/// <summary>
		/// Accepts five case-insensitive operation names; any other value leaves operation null and
		/// returns false.
		/// </summary>
		private static bool TryReadOperation(string[] args, ref int index,
			out MaintenanceOperation? operation)
		{
			operation = null;
			string value;
			if (!TryReadValue(args, ref index, out value))
				return false;
			if (string.Equals(value, "install-sdk", StringComparison.OrdinalIgnoreCase))
				operation = MaintenanceOperation.InstallSdk;
			else if (string.Equals(value, "finalize-install", StringComparison.OrdinalIgnoreCase))
				operation = MaintenanceOperation.FinalizeInstall;
			else if (string.Equals(value, "uninstall-sdk", StringComparison.OrdinalIgnoreCase))
				operation = MaintenanceOperation.UninstallSdk;
			else if (string.Equals(value, "diagnose", StringComparison.OrdinalIgnoreCase))
				operation = MaintenanceOperation.Diagnose;
			else if (string.Equals(value, "repair", StringComparison.OrdinalIgnoreCase))
				operation = MaintenanceOperation.Repair;
			return operation.HasValue;
		}

		private static bool TryReadUniqueValue(string[] args, ref int index,
			string existingValue, out string value)
		{
			value = null;
			// An option that already has a value fails before the next argument is consumed, so a
			// repeat aborts parsing.
			return existingValue == null && TryReadValue(args, ref index, out value);
		}

		private static bool TryReadValue(string[] args, ref int index, out string value)
		{
			value = null;
			// The pre-increment moves index onto the value so the caller's loop then steps past
			// it; a flag given last, or followed by blank text, fails.
			if (++index >= args.Length || string.IsNullOrWhiteSpace(args[index]))
				return false;
			value = args[index];
			return true;
		}

		/// <summary>
		/// Both paths get exactly one trailing separator before the prefix test, so the root folder
		/// itself matches while a sibling such as ...\MaintenanceX does not count as inside
		/// ...\Maintenance.
		/// </summary>
		private static bool IsAllowedRollbackDirectory(string value)
		{
			if (!Path.IsPathRooted(value)) return false;
			string root = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				@"Watchdog\TORRAREL\Maintenance").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string candidate = Path.GetFullPath(value).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return candidate.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Applies the same prefix rule with a caller-supplied root, and normalises both sides
		/// first.
		/// </summary>
		private static bool IsUnderRoot(string value, string root)
		{
			if (!Path.IsPathRooted(value)) return false;
			string candidate = Path.GetFullPath(value).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string normalizedRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return candidate.StartsWith(normalizedRoot, StringComparison.OrdinalIgnoreCase);
		}
	}
}
