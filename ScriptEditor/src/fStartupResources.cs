/*
 * Shows one row per resource named in the server configuration, filled once in the constructor.
 * Each row carries the startup, protected and default flags as Yes or No columns, and the rows are
 * not refreshed while the form is open.
 */
using System.Windows.Forms;
using Core;

namespace Script_Editor
{
	/// <summary>
	/// Lists the resources that the server's configuration names, with their flags.
	/// </summary>
	public class fStartupResources : Form
	{
		private ListView resourcesListView;

		public fStartupResources()
		{
			resourcesListView = new ListView();
			resourcesListView.Dock = DockStyle.Fill;
			resourcesListView.View = View.Details;
			resourcesListView.Columns.Add("Resource", 150);
			resourcesListView.Columns.Add("Startup", 60);
			resourcesListView.Columns.Add("Protected", 60);
			resourcesListView.Columns.Add("Default", 60);
			Controls.Add(resourcesListView);
			ClientSize = new System.Drawing.Size(350, 200);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Startup resources";

			// Rows follow the order CServer returns. Each flag column uses the same Yes or No text
			// as the modules list.
			foreach (MtaStartupResource resource in CServer.GetServerStartupResources())
				resourcesListView.Items.Add(new ListViewItem(new string[] { resource.ResourceName, YesNo(resource.Startup), YesNo(resource.Protected), YesNo(resource.Default) }));
		}

		private static string YesNo(bool value)
		{
			return value ? "Yes" : "No";
		}
	}
}
