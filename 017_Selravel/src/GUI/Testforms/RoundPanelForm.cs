using System;
using System.Windows.Forms;
using Selravel.Util.RoundedRectangle;

namespace Selravel.GUI.Testforms
{
	/// <summary>
	/// Description of RoundPanelForm.
	/// </summary>
	public partial class RoundPanelForm : Form
	{
		public RoundPanelForm()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
		}
		void roundPanel1_Load(object sender, EventArgs e)
		{
			
		}
		/// <summary>
		/// InitializeComponent subscribes this to Load, so removing it breaks the designer code's
		/// build.
		/// </summary>
		void RoundPanelForm_Load(object sender, EventArgs e)
		{
			
		}
	}
}
