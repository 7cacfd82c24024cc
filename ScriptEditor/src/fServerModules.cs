/*
 * Builds a two-column list in code and fills it once from CServer. Every module in the modules
 * folder gets a row, marked Yes when it is also in the server's startup list. The rows are not
 * refreshed while the form is open.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Core;

namespace Script_Editor
{
	/// <summary>
	/// Lists the modules in the server's modules folder and whether the server loads them at
	/// startup.
	/// </summary>
	public class fServerModules : Form
	{
		private ListView modulesListView;

		public fServerModules()
		{
			modulesListView = new ListView();
			modulesListView.Dock = DockStyle.Fill;
			modulesListView.View = View.Details;
			modulesListView.Columns.Add("Module", 180);
			modulesListView.Columns.Add("Loaded at startup", 110);
			Controls.Add(modulesListView);
			ClientSize = new System.Drawing.Size(310, 200);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Server modules";

			List<string> startupModules = CServer.GetStartupModules();
			// A null from CServer counts as no modules. Contains compares names exactly, so a
			// startup entry differing in case shows No.
			List<string> modules = CServer.GetAllAvailableModules() ?? new List<string>();
			foreach (string module in modules)
				modulesListView.Items.Add(new ListViewItem(new string[] { module, startupModules.Contains(module) ? "Yes" : "No" }));
		}
	}
}
