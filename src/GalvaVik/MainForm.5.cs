using System;
using System.Windows.Forms;

namespace GalvaVik
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		void MainTabControlSelected(object sender, TabControlEventArgs e)
		{
		}

		void RotoscopingToolStripButtonClick(object sender, EventArgs e)
		{
		}

		void AddKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
		}

		void DeleteKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
		}

		void GoToNextKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
		}

		void GoToPreviousKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
		}

		void GoToNextKeyFrame()
		{
		}

		void GoToPreviousKeyFrame()
		{
		}

		void PreviewUserControlCurveChanged(object sender, EventArgs e)
		{
		}

		void RenderToolStripButtonClick(object sender, EventArgs e)
		{
		}
	}
}
