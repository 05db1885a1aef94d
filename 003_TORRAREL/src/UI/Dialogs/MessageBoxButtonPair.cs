namespace UI.Dialogs
{
	/// <summary>
	/// Button pairs shown on message boxes
	/// </summary>
	public enum MessageBoxButtonPair
	{
		/// <summary>
		/// Ok button only
		/// </summary>
		OK,
		/// <summary>
		/// Ok and Cancel
		/// </summary>
		OKCancel,
		/// <summary>
		/// Apply and No
		/// </summary>
		ApplyNo,
		/// <summary>
		/// Yes and No
		/// </summary>
		YesNo,
		/// <summary>
		/// Download and Cancel
		/// </summary>
		DownloadCancel,
		/// <summary>
		/// Review and No
		/// </summary>
		ReviewNo
	}
}
