namespace NativeDialogModes
{
	/// <summary>
	/// Модификация реализации плагина Instagram
	/// </summary>
	public enum eModes
	{
		/// <summary>
		/// Вебвью в окне
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		/// <summary>
		/// Переключение целиком между приложениями
		/// </summary>
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
