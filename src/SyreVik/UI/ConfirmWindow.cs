using System;
using SyreVik.UUI;

namespace SyreVik.UI
{
	/// <summary>
	/// A yes/no question, asked through MessageBox's confirm dialog.
	/// </summary>
	public static class ConfirmWindow
	{
		public static void ShowWithMsg(string inMessage, Action inOnYes, Action inOnNo)
		{
			MessageBox.ShowConfirmMessage(string.Empty, inMessage, (bool isYes) =>
			{
				Action theCallback = isYes ? inOnYes : inOnNo;
				if (theCallback != null)
				{
					theCallback();
				}
			});
		}
	}

	/// <summary>
	/// Asks for a line of text through MessageBox's input dialog; a cancel answers null.
	/// </summary>
	public static class InputMessageBox
	{
		public static void ShowInputBox(string inMessage, Action<string> inCallback)
		{
			MessageBox.ShowInputMessage(string.Empty, inMessage, inCallback);
		}
	}
}
