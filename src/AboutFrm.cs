/*
 * Builds a fixed-size About dialog in code with a bold title label and an OK button; the button's
 * DialogResult closes the dialog when it is shown modally, and AcceptButton makes Enter press it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	public class AboutFrm : System.Windows.Forms.Form
	{
		public AboutFrm()
		{
			Label lName = new Label();
			lName.Location = new Point(16, 16);
			lName.Size = new Size(208, 40);
			lName.Font = new System.Drawing.Font("Arial", 14, FontStyle.Bold);
			lName.Text = "FlipShow";

			Button lOkBtn = new Button();
			lOkBtn.Location = new Point(80, 64);
			lOkBtn.Text = "OK";
			lOkBtn.DialogResult = DialogResult.OK;

			Controls.Add(lName);
			Controls.Add(lOkBtn);
			AcceptButton = lOkBtn;
			ClientSize = new Size(240, 104);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About FlipShow";
		}
	}
}
