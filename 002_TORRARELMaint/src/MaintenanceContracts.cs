/*
 * Defines the values that maintenance steps exchange and the fixed identity of the payload being
 * installed. MaintenanceResult is the serialisable report, which starts in an unexpected-failure
 * state and is filled in by the caller, and MaintenanceStepResult carries one step's status and
 * message. MaintenanceManifest holds the expected names and values and the checks that tie an SDK
 * file to them: its file version, a SHA-256 over the file with any signature removed, a driver
 * version found in its embedded version text, and a hash of an embedded driver resource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace TORRAREL.Maint
{
	/// <summary>
	/// The DataMember orders fix the sequence of fields in the serialised report.
	/// </summary>
	[DataContract]
	public sealed class MaintenanceResult
	{
		public MaintenanceResult()
		{
			// Evidence has a private setter, so callers append to this list instead of replacing
			// it.
			Evidence = new List<string>();
		}

		[DataMember(Order = 1)] public string Operation { get; set; }
		[DataMember(Order = 2)] public int ExitCode { get; set; }
		[DataMember(Order = 3)] public string Status { get; set; }
		[DataMember(Order = 4)] public string Cause { get; set; }
		[DataMember(Order = 5)] public string FinalState { get; set; }
		[DataMember(Order = 6)] public bool MutationStarted { get; set; }
		[DataMember(Order = 7)] public bool RollbackAttempted { get; set; }
		[DataMember(Order = 8)] public bool RollbackSucceeded { get; set; }
		[DataMember(Order = 9)] public bool RebootRequired { get; set; }
		[DataMember(Order = 10)] public string TimestampUtc { get; set; }
		[DataMember(Order = 11)] public List<string> Evidence { get; private set; }

		/// <summary>
		/// The result starts pessimistic, so a report written before the caller records an outcome
		/// shows unexpected failure, never success; the timestamp is UTC in round-trip "o" format.
		/// </summary>
		public static MaintenanceResult Create(MaintenanceOperation operation)
		{
			return new MaintenanceResult
			{
				Operation = operation.ToString(),
				ExitCode = MaintenanceExitCode.UnexpectedFailure,
				Status = "unexpected-failure",
				TimestampUtc = DateTime.UtcNow.ToString("o")
			};
		}
	}

	/// <summary>
	/// Instances come only from the four factories below, and Succeeded is true only for Success,
	/// so RebootRequired counts as not succeeded.
	/// </summary>
	public sealed class MaintenanceStepResult
	{
		private MaintenanceStepResult(MaintenanceStepStatus status, string message)
		{
			Status = status;
			Message = message;
		}

		public MaintenanceStepStatus Status { get; private set; }
		public string Message { get; private set; }
		public bool Succeeded
		{
			get { return Status == MaintenanceStepStatus.Success; }
		}

		public static MaintenanceStepResult Success(string message)
		{
			return new MaintenanceStepResult(MaintenanceStepStatus.Success, message);
		}

		public static MaintenanceStepResult NativeFailure(string message)
		{
			return new MaintenanceStepResult(
				MaintenanceStepStatus.NativeFailure, message);
		}

		public static MaintenanceStepResult VerificationFailure(string message)
		{
			return new MaintenanceStepResult(
				MaintenanceStepStatus.VerificationFailure, message);
		}

		public static MaintenanceStepResult RebootRequired(string message)
		{
			return new MaintenanceStepResult(
				MaintenanceStepStatus.RebootRequired, message);
		}
	}

	public static class MaintenanceManifest
	{
		public const string ExpectedPublisher = "CYTENOR.COM, LLC";
		public const string DriverServiceName = "wamsdk";
		public const string DriverFileName = "wamsdk.sys";
		public const string ProductProcessName = "TORRAREL";
		public const string ProductFileName = "TORRAREL.exe";
		public const string ProductExitEventName =
			@"Global\A23EB0B0-4EFB-4FDA-904E-169EE340927C";
		public const string SdkFileName = "WAMSDK.dll";
		/// <summary>
		/// TaskNames and RollbackFiles hand out these same array instances, not copies.
		/// </summary>
		private static readonly string[] taskNames = { "AMHelper", "AMSkipUAC" };
		/// <summary>
		/// Matches version text as it reads once the file is decoded as UTF-16: a FileDescription
		/// key, NUL padding, its value, then the nearest following FileVersion key with a dotted
		/// numeric version. For example "FileDescription\0\0X\0…FileVersion\0\01.2.3\0" yields
		/// description X and version 1.2.3.
		/// </summary>
		private static readonly Regex embeddedDriverVersion = new Regex(
			"FileDescription\\0+(?<description>[^\\0]+)\\0+[\\s\\S]*?" +
			"FileVersion\\0+(?<version>\\d+(?:\\.\\d+)+)\\0",
			RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

		public static string[] TaskNames => taskNames;
		private static readonly string[] rollbackFiles = {
			"WAMSDK.dll", "Model.dll", "libeay32.dll", "ssleay32.dll"
		};

		public static string[] RollbackFiles => rollbackFiles;
		/// <summary>
		/// Uppercase hex with no separators, the same form TryGetUnsignedPayloadHash produces.
		/// </summary>
		public static string ExpectedSdkHash
		{
			get { return "C0588D56B4C49412AC14708905B0FF7F1ACB8CF1C21B6BFCB60E09E036E3D0B7"; }
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibraryEx(string fileName, IntPtr fileHandle, uint flags);
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr FindResource(IntPtr module, string resourceName, IntPtr resourceType);
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern uint SizeofResource(IntPtr module, IntPtr resource);
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr LoadResource(IntPtr module, IntPtr resource);
		[DllImport("kernel32.dll")]
		private static extern IntPtr LockResource(IntPtr resourceData);
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FreeLibrary(IntPtr module);
		/// <summary>
		/// Loading as a data file maps the module only so its resources can be read; type 10 is the
		/// raw-data resource type.
		/// </summary>
		private const uint LoadLibraryAsDataFile = 0x00000002;
		private const int ResourceTypeRawData = 10;

		/// <summary>
		/// Succeeds only when the SDK has a non-blank file version, its unsigned hash can be
		/// computed, and a version block with the wanted driver description appears; the first such
		/// match decides. On false, sdkVersion and sdkHash may already hold values.
		/// </summary>
		public static bool TryGetPayloadVersions(string sdkPath, out string sdkVersion,
			out string driverVersion, out string sdkHash)
		{
			sdkVersion = null;
			driverVersion = null;
			sdkHash = null;
			try
			{
				sdkVersion = FileVersionInfo.GetVersionInfo(sdkPath).FileVersion;
				if (string.IsNullOrWhiteSpace(sdkVersion))
					return false;
				if (!TryGetUnsignedPayloadHash(sdkPath, out sdkHash))
					return false;

				// Decoding the whole file as UTF-16 from byte zero lets the regex see
				// wide-character strings, but text that starts at an odd byte offset decodes
				// misaligned and is not found.
				string payload = Encoding.Unicode.GetString(File.ReadAllBytes(sdkPath));
				foreach (Match match in embeddedDriverVersion.Matches(payload))
				{
					if (!string.Equals(match.Groups["description"].Value,
						"Watchog Antimalware Driver", StringComparison.OrdinalIgnoreCase))
						continue;
					driverVersion = match.Groups["version"].Value;
					return !string.IsNullOrWhiteSpace(driverVersion) &&
						!string.IsNullOrWhiteSpace(sdkHash);
				}
			}
			catch (Exception) { }
			return false;
		}

		/// <summary>
		/// For an image with a certificate entry, hashes only the bytes before the certificate
		/// data, with that entry zeroed and the header checksum recomputed; an image whose entry is
		/// all zero is hashed whole. Any other layout, or any exception, returns false.
		/// </summary>
		public static bool TryGetUnsignedPayloadHash(string sdkPath, out string sdkHash)
		{
			sdkHash = null;
			try
			{
				byte[] file = File.ReadAllBytes(sdkPath);
				// BitConverter reads in machine byte order, so a big-endian host is refused rather
				// than allowed to misread the little-endian headers.
				if (!BitConverter.IsLittleEndian || file.Length < 64 ||
					file[0] != (byte)'M' || file[1] != (byte)'Z')
					return false;
				// The header offset stored at 0x3C must leave room for the 24 bytes read there (a
				// 4-byte signature plus a 20-byte file header).
				int peOffset = BitConverter.ToInt32(file, 0x3C);
				if (peOffset < 0 || peOffset > file.Length - 24 ||
					BitConverter.ToUInt32(file, peOffset) != 0x00004550u)
					return false;
				// The optional header must be at least 120 bytes and must fit entirely within the
				// file.
				ushort optionalHeaderSize = BitConverter.ToUInt16(file, peOffset + 20);
				int optionalHeaderOffset = peOffset + 24;
				if (optionalHeaderSize < 120 ||
					optionalHeaderOffset > file.Length - optionalHeaderSize)
					return false;
				ushort magic = BitConverter.ToUInt16(file, optionalHeaderOffset);
				int certificateTableOffset;
				int dataDirectoryCountOffset;
				// The two accepted magic values place the directory array at +96 or +112 into the
				// optional header, with the directory count in the 4 bytes just before it.
				if (magic == 0x010B)
				{
					certificateTableOffset = optionalHeaderOffset + 96;
					dataDirectoryCountOffset = optionalHeaderOffset + 92;
				}
				else if (magic == 0x020B)
				{
					certificateTableOffset = optionalHeaderOffset + 112;
					dataDirectoryCountOffset = optionalHeaderOffset + 108;
				}
				else
					return false;
				// Entries are 8 bytes each (offset, size), so the entry at +32 is the fifth, and a
				// count of 4 or less means it is absent.
				if (BitConverter.ToUInt32(file, dataDirectoryCountOffset) <= 4)
					return false;

				int checksumOffset = optionalHeaderOffset + 64;
				int certificateEntryOffset = certificateTableOffset + 32;
				// The 8-byte entry must also lie inside the declared optional header.
				if (certificateEntryOffset > optionalHeaderOffset +
					optionalHeaderSize - 8)
					return false;
				uint certificateOffset = BitConverter.ToUInt32(file, certificateEntryOffset);
				uint certificateSize = BitConverter.ToUInt32(file, certificateEntryOffset + 4);
				byte[] payload;
				if (certificateOffset == 0 && certificateSize == 0)
					payload = file;
				else
				{
					ulong certificateEnd = (ulong)certificateOffset + certificateSize;
					ulong headersEnd = (ulong)optionalHeaderOffset + optionalHeaderSize;
					// The certificate data must start after the headers, be at least 8 bytes long
					// and end exactly at end of file. For example, a 10,000-byte file with offset
					// 9,000 and size 1,000 is hashed over its first 9,000 bytes, and the
					// int.MaxValue check keeps the cast below from overflowing.
					if (certificateOffset < headersEnd || certificateSize < 8 ||
						certificateEnd != (ulong)file.Length || certificateOffset > int.MaxValue)
						return false;
					payload = new byte[(int)certificateOffset];
					Buffer.BlockCopy(file, 0, payload, 0, payload.Length);
					// Zeroing the entry and recomputing the checksum over the truncated bytes
					// keeps the hash independent of the signature's location, size and the
					// checksum that covered it.
					Array.Clear(payload, certificateEntryOffset, 8);
					Buffer.BlockCopy(BitConverter.GetBytes(CalculatePeChecksum(payload,
						checksumOffset)), 0, payload, checksumOffset, 4);
				}
				using (var sha256 = SHA256.Create())
					sdkHash = BitConverter.ToString(sha256.ComputeHash(payload)).Replace("-", string.Empty);
				return true;
			}
			catch (Exception) { return false; }
		}

		/// <summary>
		/// Hashes the raw-data resource named for the OS bitness, so a 32-bit process on a 64-bit
		/// OS still picks AMDRV64. Once loaded, the module is freed on every path, and a missing,
		/// empty or oversized resource returns false.
		/// </summary>
		public static bool TryGetEmbeddedDriverHash(string sdkPath, out string driverHash)
		{
			driverHash = null;
			IntPtr module = LoadLibraryEx(sdkPath, IntPtr.Zero, LoadLibraryAsDataFile);
			if (module == IntPtr.Zero) return false;
			try
			{
				string resourceName = Environment.Is64BitOperatingSystem ? "AMDRV64" : "AMDRV32";
				IntPtr resource = FindResource(module, resourceName,
					new IntPtr(ResourceTypeRawData));
				if (resource == IntPtr.Zero) return false;
				uint size = SizeofResource(module, resource);
				IntPtr handle = LoadResource(module, resource);
				IntPtr data = handle == IntPtr.Zero ? IntPtr.Zero : LockResource(handle);
				if (size == 0 || data == IntPtr.Zero || size > int.MaxValue) return false;
				byte[] payload = new byte[(int)size];
				Marshal.Copy(data, payload, 0, payload.Length);
				using (var sha256 = SHA256.Create())
					driverHash = BitConverter.ToString(sha256.ComputeHash(payload)).Replace("-", string.Empty);
				return true;
			}
			catch (Exception) { return false; }
			finally { FreeLibrary(module); }
		}

		/// <summary>
		/// Adds the image as little-endian 16-bit words, skipping the two words of the checksum
		/// field and folding the carry into the low 16 bits after each addition, then adds the byte
		/// length; a trailing odd byte counts as a word with a zero high byte. E.g. bytes 01 00 FF
		/// FF with the checksum elsewhere: 0x0001 + 0xFFFF = 0x10000, which folds to 0x0001, and
		/// adding length 4 gives 5.
		/// </summary>
		private static uint CalculatePeChecksum(byte[] image, int checksumOffset)
		{
			ulong sum = 0;
			for (int index = 0; index < image.Length; index += 2)
			{
				if (index == checksumOffset || index == checksumOffset + 2)
					continue;
				uint word = image[index];
				if (index + 1 < image.Length)
					word |= (uint)image[index + 1] << 8;
				sum += word;
				sum = (sum & 0xFFFFu) + (sum >> 16);
			}
			sum = (sum & 0xFFFFu) + (sum >> 16);
			return (uint)(sum + (uint)image.Length);
		}

		public static string GetSdkPath(string installDirectory)
		{
			return Path.Combine(installDirectory, SdkFileName);
		}

		/// <summary>
		/// A 32-bit process on a 64-bit OS uses Sysnative, because System32 would be redirected to
		/// the 32-bit folder for that process.
		/// </summary>
		public static string GetDriverPath()
		{
			string windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			string system = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess
				? Path.Combine(windows, "Sysnative")
				: Path.Combine(windows, "System32");
			return Path.Combine(system, "drivers", DriverFileName);
		}
	}
}
