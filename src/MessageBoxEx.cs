/*
 * Thin wrappers that show a modal message box titled with the product name, each with its own
 * icon. The question variant offers Yes and No, the others only OK, and all return the button
 * pressed.
 */
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class MessageBoxEx
	{
		public static DialogResult ShowWarningDialog(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static DialogResult ShowErrorDialog(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult ShowInformationDialog(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowQuestionDialog(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
