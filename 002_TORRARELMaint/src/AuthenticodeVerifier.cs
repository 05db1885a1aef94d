/*
 * Verifies that a file has a valid Authenticode signature and that its signer's simple name
 * matches an expected publisher, and reports the outcome as a MaintenanceStepResult rather than
 * throwing. Verify builds two native blocks in CoTaskMem, a file-info block that points at a
 * native copy of the path and a trust-data block that points at that file-info block.
 * WinVerifyTrust reads through both pointers, so all three buffers must stay allocated until the
 * call returns, and they are released together in finally.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace TORRAREL.Maint
{
	/// <summary>
	/// Checks a file's Authenticode signature through WinVerifyTrust, then requires the signing
	/// certificate's name to equal the expected publisher.
	/// </summary>
	internal sealed class AuthenticodeVerifier
	{
        /// <summary>
        /// Field order and widths follow the native trust-data structure one to one; sequential
        /// layout is what makes Marshal.StructureToPtr produce the block WinVerifyTrust reads, so
        /// fields must not be reordered, added or removed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
		private struct WinTrustData
		{
			public uint StructSize;
			public IntPtr PolicyCallbackData;
			public IntPtr SIPClientData;
			public uint UIChoice;
			public uint RevocationChecks;
			public uint UnionChoice;
			/// <summary>
			/// Holds the unmanaged WinTrustFileInfo pointer, which UnionChoice tells the callee to
			/// read as file information.
			/// </summary>
			public IntPtr File;
			public uint StateAction;
			public IntPtr StateData;
			public IntPtr URLReference;
			public uint ProviderFlags;
			public uint UIContext;
			public IntPtr SignatureSettings;
		}

        /// <summary>
        /// Identifies the file by path alone; FileHandle and KnownSubject are left zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
		private struct WinTrustFileInfo
		{
			public uint StructSize;
			public IntPtr FilePath;
			public IntPtr FileHandle;
			public IntPtr KnownSubject;
		}

		/// <summary>
		/// The Guid is marshalled as a pointer to the struct; a return of zero means the policy
		/// accepted the file, and any other value is reported in hex.
		/// </summary>
		[DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int WinVerifyTrust(
			IntPtr windowHandle,
			[MarshalAs(UnmanagedType.LPStruct)] Guid actionId,
			IntPtr trustData);

		/// <summary>
		/// Together these run the check with no UI and no revocation checking, and the provider
		/// flags also limit URL retrieval to the cache.
		/// </summary>
		private const uint WtdUiNone = 2;
		private const uint WtdRevokeNone = 0x0;
		private const uint WtdChoiceFile = 0x1;
		private const uint WtdStateActionIgnore = 0;
		private const uint WtdRevocationCheckNone = 0x00000010;
		private const uint WtdCacheOnlyUrlRetrieval = 0x00001000;
		private static readonly Guid WinTrustActionGenericVerifyV2
			= new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

		/// <summary>
		/// Every failure (missing file, nonzero trust result, signer mismatch or any exception)
		/// comes back as VerificationFailure; Success needs both the trust check and the ordinal,
		/// case-insensitive publisher match.
		/// </summary>
		public MaintenanceStepResult Verify(string path, string expectedPublisher)
		{
			if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
				return MaintenanceStepResult.VerificationFailure("Required signed file is missing: " + path);

			// Starting at zero lets finally free only the buffers that were actually allocated
			// when a later step throws.
			IntPtr filePath = IntPtr.Zero;
			IntPtr fileInfo = IntPtr.Zero;
			IntPtr trustData = IntPtr.Zero;
			try
			{
				// The struct stores only this pointer, so the string buffer must outlive the
				// WinVerifyTrust call.
				filePath = Marshal.StringToCoTaskMemUni(path);
				var info = new WinTrustFileInfo
				{
					StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)),
					FilePath = filePath,
					FileHandle = IntPtr.Zero,
					KnownSubject = IntPtr.Zero
				};
				fileInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
				// false because the freshly allocated block holds no earlier structure to release.
				Marshal.StructureToPtr(info, fileInfo, false);

				var data = new WinTrustData
				{
					StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData)),
                    PolicyCallbackData = IntPtr.Zero,
                    SIPClientData = IntPtr.Zero,
                    UIChoice = WtdUiNone,
                    RevocationChecks = WtdRevokeNone,
					UnionChoice = WtdChoiceFile,
					File = fileInfo,
					StateAction = WtdStateActionIgnore,
                    StateData = IntPtr.Zero,
					URLReference = IntPtr.Zero,
					ProviderFlags = WtdRevocationCheckNone | WtdCacheOnlyUrlRetrieval,
					UIContext = 0,
					SignatureSettings = IntPtr.Zero
				};
				trustData = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustData)));
				Marshal.StructureToPtr(data, trustData, false);

				int trustResult = WinVerifyTrust(IntPtr.Zero, WinTrustActionGenericVerifyV2, trustData);
				if (trustResult != 0)
				{
					return MaintenanceStepResult.VerificationFailure(
						string.Format("Authenticode validation failed for {0} (0x{1:X8}).", path, trustResult));
				}

				// The signer is read only after WinVerifyTrust succeeds. Its name must equal the
				// expected publisher, ignoring case.
				var certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(path));
				// Reads the simple name from the subject, not the issuer; a subject name equal to
				// the expected publisher in any letter case passes.
				if (!string.Equals(certificate.GetNameInfo(X509NameType.SimpleName, false), expectedPublisher,
					StringComparison.OrdinalIgnoreCase))
				{
					return MaintenanceStepResult.VerificationFailure(
						"Unexpected signer for " + path + ": " + certificate.Subject);
				}

				return MaintenanceStepResult.Success(
					"Authenticode and publisher verified: " + System.IO.Path.GetFileName(path));
			}
			catch (Exception ex)
			{
				return MaintenanceStepResult.VerificationFailure(
					"Signature validation failed for " + path + ": " + ex.Message);
			}
			finally
			{
				// Runs on every return path, including the early failure returns inside try.
				if (trustData != IntPtr.Zero)
					Marshal.FreeCoTaskMem(trustData);
				if (fileInfo != IntPtr.Zero)
					Marshal.FreeCoTaskMem(fileInfo);
				if (filePath != IntPtr.Zero)
					Marshal.FreeCoTaskMem(filePath);
			}
		}
	}
}
