namespace UI.Services
{
	/// <summary>
	/// Defines the type of the TORRAREL report which is generated
	/// </summary>
	public enum ReportType
	{
		/// <summary>
		/// The unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// The installation report
		/// </summary>
		InstallationReport,

		/// <summary>
		/// The scan report
		/// </summary>
		ScanReport,

		/// <summary>
		/// An uninstalation report
		/// </summary>
		UninstallationReport,
		
		/// <summary>
		/// A real-time detection report
		/// </summary>
		RealtimeDetection
	}
}
