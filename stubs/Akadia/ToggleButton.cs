// STAND-IN for Akadia.ToggleButton, outside code that can't be had: a button that toggles
// Checked on each click, shows CheckedText or UncheckedText, and raises CheckedChanged.
using System;
using System.Windows.Forms;

namespace Akadia.ToggleButton
{
	public class ToggleButton : CheckBox
	{
		private string mCheckedText = "";
		private string mUncheckedText = "";

		public ToggleButton()
		{
			Appearance = Appearance.Button;
			TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		}

		public string CheckedText
		{
			get { return mCheckedText; }
			set { mCheckedText = value; ShowText(); }
		}

		public string UncheckedText
		{
			get { return mUncheckedText; }
			set { mUncheckedText = value; ShowText(); }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			ShowText();
			base.OnCheckedChanged(e);
		}

		private void ShowText()
		{
			Text = Checked ? mCheckedText : mUncheckedText;
		}
	}
}
