/*
 * An options dialog that reads editor, updater and colour settings from settings.conf in the
 * startup folder when it loads, and writes them back only when Save & Close is pressed; Cancel
 * closes without writing anything. Choosing a node in the tree shows the matching panel and hides
 * the other panels. Colours are edited as the BackColor of small swatch labels and stored as ARGB
 * integers. The .lua association is read from the registry and changed only when the checkbox
 * disagrees with the current state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Threading;
using Core;

namespace Script_Editor
{
	public class fOptions : Form
	{
		#region Dialog generated code!

		private IContainer components;
		private TreeView optionsTreeView;
		private Button cancelButton_dontSave;
		private Button okButton_SaveSettings;
		private Label line;
		private Panel optionsPanel1;
		private CheckBox autoupdateCheckBox;
		private ImageList treeViewImages;
		private Label label1;
		private CheckBox autocompletionCheckBox;
		private CheckBox showParamsCheckBox;
		private CheckBox fileAssociationCheckBox;
		private Panel optionsPanel2;
		private Label label7;
		private Label label9;
		private TextBox ftpPortTextBox;
		private Label label10;
		private TextBox ftpServerNameTextBox;
		private Label label11;
		private TextBox ftpUsernameTextBox;
		private Label label8;
		private MaskedTextBox ftpPasswordTextBox;
		private Button checkConnButton;
		private Label ftpResponseLabel;
		private Panel optionsPanel4;
		private Label label13;
		private Panel optionsPanel3;
		private CheckBox chkHighlightLine;
		private Label label12;
		private Label colLineHighlight;
		private Label label14;
		private Label colBackColor;
		private Label label18;
		private Button bDefaults;
		private CheckBox chkTabGuides;
		private Label label16;
		private Label label15;
		private GroupBox groupBox1;
		private Label numColor;
		private Label label17;
		private Button checkUpdatesButton;
		private Button modulesButton;
		private Button startupResourcesButton;

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// The container owns the tree view's ImageList, so disposing it frees those
				// images.
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("General");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("FTP");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Editor");
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Editor Colors");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fOptions));
			this.optionsTreeView = new System.Windows.Forms.TreeView();
			this.treeViewImages = new System.Windows.Forms.ImageList(this.components);
			this.cancelButton_dontSave = new System.Windows.Forms.Button();
			this.okButton_SaveSettings = new System.Windows.Forms.Button();
			this.line = new System.Windows.Forms.Label();
			this.optionsPanel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.showParamsCheckBox = new System.Windows.Forms.CheckBox();
			this.autocompletionCheckBox = new System.Windows.Forms.CheckBox();
			this.fileAssociationCheckBox = new System.Windows.Forms.CheckBox();
			this.autoupdateCheckBox = new System.Windows.Forms.CheckBox();
			this.checkUpdatesButton = new System.Windows.Forms.Button();
			this.modulesButton = new System.Windows.Forms.Button();
			this.startupResourcesButton = new System.Windows.Forms.Button();
			this.optionsPanel2 = new System.Windows.Forms.Panel();
			this.ftpResponseLabel = new System.Windows.Forms.Label();
			this.checkConnButton = new System.Windows.Forms.Button();
			this.ftpPasswordTextBox = new System.Windows.Forms.MaskedTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.ftpUsernameTextBox = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.ftpPortTextBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.ftpServerNameTextBox = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.optionsPanel4 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.numColor = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.colLineHighlight = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.bDefaults = new System.Windows.Forms.Button();
			this.colBackColor = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.optionsPanel3 = new System.Windows.Forms.Panel();
			this.chkTabGuides = new System.Windows.Forms.CheckBox();
			this.chkHighlightLine = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.optionsPanel1.SuspendLayout();
			this.optionsPanel2.SuspendLayout();
			this.optionsPanel4.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.optionsPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// optionsTreeView
			// 
			this.optionsTreeView.HideSelection = false;
			this.optionsTreeView.ImageIndex = 0;
			this.optionsTreeView.ImageList = this.treeViewImages;
			this.optionsTreeView.LineColor = System.Drawing.Color.DarkGray;
			this.optionsTreeView.Location = new System.Drawing.Point(0, 0);
			this.optionsTreeView.Name = "optionsTreeView";
			treeNode5.ImageKey = "unselectedItem.png";
			treeNode5.Name = "generalOptionsNode";
			treeNode5.SelectedImageKey = "selectedItem.png";
			treeNode5.Text = "General";
			treeNode6.ImageKey = "unselectedItem.png";
			treeNode6.Name = "ftpSettingsNode";
			treeNode6.SelectedImageKey = "selectedItem.png";
			treeNode6.Text = "FTP";
			treeNode7.ImageKey = "unselectedItem.png";
			treeNode7.Name = "editorOptionsNode";
			treeNode7.SelectedImageKey = "selectedItem.png";
			treeNode7.Text = "Editor";
			treeNode8.ImageKey = "unselectedItem.png";
			treeNode8.Name = "nodeColors";
			treeNode8.SelectedImageKey = "selectedItem.png";
			treeNode8.Text = "Editor Colors";
			this.optionsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode5,
			treeNode6,
			treeNode7,
			treeNode8});
			this.optionsTreeView.SelectedImageKey = "unselectedItem.png";
			this.optionsTreeView.ShowNodeToolTips = true;
			this.optionsTreeView.ShowRootLines = false;
			this.optionsTreeView.Size = new System.Drawing.Size(107, 182);
			this.optionsTreeView.TabIndex = 0;
			this.optionsTreeView.TabStop = false;
			this.optionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.optionsTreeView_NodeMouseClick);
			// 
			// treeViewImages
			// 
			this.treeViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewImages.ImageStream")));
			this.treeViewImages.TransparentColor = System.Drawing.Color.White;
			this.treeViewImages.Images.SetKeyName(0, "selectedItem.png");
			this.treeViewImages.Images.SetKeyName(1, "unselectedItem.png");
			this.treeViewImages.Images.SetKeyName(2, "runserver.png");
			this.treeViewImages.Images.SetKeyName(3, "stopserver.png");
			// 
			// cancelButton_dontSave
			// 
			this.cancelButton_dontSave.Location = new System.Drawing.Point(312, 187);
			this.cancelButton_dontSave.Name = "cancelButton_dontSave";
			this.cancelButton_dontSave.Size = new System.Drawing.Size(75, 23);
			this.cancelButton_dontSave.TabIndex = 15;
			this.cancelButton_dontSave.Text = "Cancel";
			this.cancelButton_dontSave.UseVisualStyleBackColor = true;
			this.cancelButton_dontSave.Click += new System.EventHandler(this.cancelButton_dontSave_Click);
			// 
			// okButton_SaveSettings
			// 
			this.okButton_SaveSettings.Location = new System.Drawing.Point(227, 187);
			this.okButton_SaveSettings.Name = "okButton_SaveSettings";
			this.okButton_SaveSettings.Size = new System.Drawing.Size(79, 23);
			this.okButton_SaveSettings.TabIndex = 14;
			this.okButton_SaveSettings.Text = "Save & Close";
			this.okButton_SaveSettings.UseMnemonic = false;
			this.okButton_SaveSettings.UseVisualStyleBackColor = true;
			this.okButton_SaveSettings.Click += new System.EventHandler(this.okButton_SaveSettings_Click);
			// 
			// line
			// 
			this.line.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.line.Location = new System.Drawing.Point(111, 180);
			this.line.Name = "line";
			this.line.Size = new System.Drawing.Size(278, 2);
			this.line.TabIndex = 3;
			// 
			// optionsPanel1
			// 
			this.optionsPanel1.Controls.Add(this.label1);
			this.optionsPanel1.Controls.Add(this.showParamsCheckBox);
			this.optionsPanel1.Controls.Add(this.autocompletionCheckBox);
			this.optionsPanel1.Controls.Add(this.fileAssociationCheckBox);
			this.optionsPanel1.Controls.Add(this.autoupdateCheckBox);
			this.optionsPanel1.Controls.Add(this.checkUpdatesButton);
			this.optionsPanel1.Controls.Add(this.modulesButton);
			this.optionsPanel1.Controls.Add(this.startupResourcesButton);
			this.optionsPanel1.Location = new System.Drawing.Point(110, 6);
			this.optionsPanel1.Name = "optionsPanel1";
			this.optionsPanel1.Size = new System.Drawing.Size(277, 173);
			this.optionsPanel1.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "General options";
			// 
			// showParamsCheckBox
			// 
			this.showParamsCheckBox.AutoSize = true;
			this.showParamsCheckBox.Enabled = false;
			this.showParamsCheckBox.Location = new System.Drawing.Point(117, 96);
			this.showParamsCheckBox.Name = "showParamsCheckBox";
			this.showParamsCheckBox.Size = new System.Drawing.Size(149, 17);
			this.showParamsCheckBox.TabIndex = 1;
			this.showParamsCheckBox.Text = "Show function parameters";
			this.showParamsCheckBox.UseVisualStyleBackColor = true;
			// 
			// autocompletionCheckBox
			// 
			this.autocompletionCheckBox.AutoSize = true;
			this.autocompletionCheckBox.Location = new System.Drawing.Point(9, 96);
			this.autocompletionCheckBox.Name = "autocompletionCheckBox";
			this.autocompletionCheckBox.Size = new System.Drawing.Size(102, 17);
			this.autocompletionCheckBox.TabIndex = 1;
			this.autocompletionCheckBox.Text = "Auto-completion";
			this.autocompletionCheckBox.UseVisualStyleBackColor = true;
			// 
			// fileAssociationCheckBox
			// 
			this.fileAssociationCheckBox.AutoSize = true;
			this.fileAssociationCheckBox.Location = new System.Drawing.Point(9, 24);
			this.fileAssociationCheckBox.Name = "fileAssociationCheckBox";
			this.fileAssociationCheckBox.Size = new System.Drawing.Size(221, 17);
			this.fileAssociationCheckBox.TabIndex = 1;
			this.fileAssociationCheckBox.Text = "Associate .lua files with MTA Script Editor";
			this.fileAssociationCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoupdateCheckBox
			// 
			this.autoupdateCheckBox.AutoSize = true;
			this.autoupdateCheckBox.Location = new System.Drawing.Point(9, 119);
			this.autoupdateCheckBox.Name = "autoupdateCheckBox";
			this.autoupdateCheckBox.Size = new System.Drawing.Size(163, 17);
			this.autoupdateCheckBox.TabIndex = 2;
			this.autoupdateCheckBox.Text = "Check for updates on startup";
			this.autoupdateCheckBox.UseVisualStyleBackColor = true;
			// 
			// checkUpdatesButton
			// 
			this.checkUpdatesButton.Location = new System.Drawing.Point(178, 115);
			this.checkUpdatesButton.Name = "checkUpdatesButton";
			this.checkUpdatesButton.Size = new System.Drawing.Size(94, 23);
			this.checkUpdatesButton.TabIndex = 3;
			this.checkUpdatesButton.Text = "Check now";
			this.checkUpdatesButton.UseVisualStyleBackColor = true;
			this.checkUpdatesButton.Click += new System.EventHandler(this.checkUpdatesButton_Click);
			// 
			// modulesButton
			// 
			this.modulesButton.Location = new System.Drawing.Point(9, 52);
			this.modulesButton.Name = "modulesButton";
			this.modulesButton.Size = new System.Drawing.Size(125, 23);
			this.modulesButton.TabIndex = 4;
			this.modulesButton.Text = "Server modules...";
			this.modulesButton.UseVisualStyleBackColor = true;
			this.modulesButton.Click += new System.EventHandler(this.modulesButton_Click);
			// 
			// startupResourcesButton
			// 
			this.startupResourcesButton.Location = new System.Drawing.Point(140, 52);
			this.startupResourcesButton.Name = "startupResourcesButton";
			this.startupResourcesButton.Size = new System.Drawing.Size(132, 23);
			this.startupResourcesButton.TabIndex = 5;
			this.startupResourcesButton.Text = "Startup resources...";
			this.startupResourcesButton.UseVisualStyleBackColor = true;
			this.startupResourcesButton.Click += new System.EventHandler(this.startupResourcesButton_Click);
			// 
			// optionsPanel2
			// 
			this.optionsPanel2.Controls.Add(this.ftpResponseLabel);
			this.optionsPanel2.Controls.Add(this.checkConnButton);
			this.optionsPanel2.Controls.Add(this.ftpPasswordTextBox);
			this.optionsPanel2.Controls.Add(this.label7);
			this.optionsPanel2.Controls.Add(this.ftpUsernameTextBox);
			this.optionsPanel2.Controls.Add(this.label8);
			this.optionsPanel2.Controls.Add(this.label9);
			this.optionsPanel2.Controls.Add(this.ftpPortTextBox);
			this.optionsPanel2.Controls.Add(this.label10);
			this.optionsPanel2.Controls.Add(this.ftpServerNameTextBox);
			this.optionsPanel2.Controls.Add(this.label11);
			this.optionsPanel2.Location = new System.Drawing.Point(110, 6);
			this.optionsPanel2.Name = "optionsPanel2";
			this.optionsPanel2.Size = new System.Drawing.Size(277, 173);
			this.optionsPanel2.TabIndex = 16;
			// 
			// ftpResponseLabel
			// 
			this.ftpResponseLabel.AutoSize = true;
			this.ftpResponseLabel.Location = new System.Drawing.Point(10, 126);
			this.ftpResponseLabel.Name = "ftpResponseLabel";
			this.ftpResponseLabel.Size = new System.Drawing.Size(0, 13);
			this.ftpResponseLabel.TabIndex = 12;
			// 
			// checkConnButton
			// 
			this.checkConnButton.Enabled = false;
			this.checkConnButton.Location = new System.Drawing.Point(163, 142);
			this.checkConnButton.Name = "checkConnButton";
			this.checkConnButton.Size = new System.Drawing.Size(109, 20);
			this.checkConnButton.TabIndex = 10;
			this.checkConnButton.Text = "Check connection";
			this.checkConnButton.UseVisualStyleBackColor = true;
			this.checkConnButton.Click += new System.EventHandler(this.checkConnButton_Click);
			// 
			// ftpPasswordTextBox
			// 
			this.ftpPasswordTextBox.Location = new System.Drawing.Point(151, 64);
			this.ftpPasswordTextBox.Name = "ftpPasswordTextBox";
			this.ftpPasswordTextBox.PasswordChar = '*';
			this.ftpPasswordTextBox.Size = new System.Drawing.Size(121, 20);
			this.ftpPasswordTextBox.TabIndex = 4;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(75, 13);
			this.label7.TabIndex = 9;
			this.label7.Text = "FTP options";
			// 
			// ftpUsernameTextBox
			// 
			this.ftpUsernameTextBox.Location = new System.Drawing.Point(7, 64);
			this.ftpUsernameTextBox.MaxLength = 128;
			this.ftpUsernameTextBox.Name = "ftpUsernameTextBox";
			this.ftpUsernameTextBox.Size = new System.Drawing.Size(124, 20);
			this.ftpUsernameTextBox.TabIndex = 3;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(4, 52);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 13);
			this.label8.TabIndex = 2;
			this.label8.Text = "Username:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(148, 52);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 13);
			this.label9.TabIndex = 2;
			this.label9.Text = "Password:";
			// 
			// ftpPortTextBox
			// 
			this.ftpPortTextBox.Location = new System.Drawing.Point(229, 24);
			this.ftpPortTextBox.MaxLength = 5;
			this.ftpPortTextBox.Name = "ftpPortTextBox";
			this.ftpPortTextBox.Size = new System.Drawing.Size(43, 20);
			this.ftpPortTextBox.TabIndex = 2;
			this.ftpPortTextBox.Text = "21";
			this.ftpPortTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(199, 26);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(29, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "Port:";
			// 
			// ftpServerNameTextBox
			// 
			this.ftpServerNameTextBox.Location = new System.Drawing.Point(66, 24);
			this.ftpServerNameTextBox.Name = "ftpServerNameTextBox";
			this.ftpServerNameTextBox.Size = new System.Drawing.Size(128, 20);
			this.ftpServerNameTextBox.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(3, 27);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(62, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "FTP server:";
			// 
			// optionsPanel4
			// 
			this.optionsPanel4.Controls.Add(this.groupBox1);
			this.optionsPanel4.Controls.Add(this.bDefaults);
			this.optionsPanel4.Controls.Add(this.colBackColor);
			this.optionsPanel4.Controls.Add(this.label18);
			this.optionsPanel4.Controls.Add(this.label13);
			this.optionsPanel4.Location = new System.Drawing.Point(110, 6);
			this.optionsPanel4.Name = "optionsPanel4";
			this.optionsPanel4.Size = new System.Drawing.Size(277, 173);
			this.optionsPanel4.TabIndex = 19;
			this.optionsPanel4.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.numColor);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.colLineHighlight);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Location = new System.Drawing.Point(13, 22);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(253, 67);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Lines";
			// 
			// numColor
			// 
			this.numColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numColor.Location = new System.Drawing.Point(223, 16);
			this.numColor.Name = "numColor";
			this.numColor.Size = new System.Drawing.Size(21, 21);
			this.numColor.TabIndex = 8;
			this.numColor.Click += new System.EventHandler(this.colLineHighlight_Click);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(94, 19);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(128, 13);
			this.label17.TabIndex = 7;
			this.label17.Text = "Line number background:";
			// 
			// label16
			// 
			this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label16.Location = new System.Drawing.Point(55, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(21, 21);
			this.label16.TabIndex = 8;
			this.label16.Click += new System.EventHandler(this.colLineHighlight_Click);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(5, 19);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(47, 13);
			this.label15.TabIndex = 7;
			this.label15.Text = "Number:";
			// 
			// colLineHighlight
			// 
			this.colLineHighlight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colLineHighlight.Location = new System.Drawing.Point(133, 39);
			this.colLineHighlight.Name = "colLineHighlight";
			this.colLineHighlight.Size = new System.Drawing.Size(21, 21);
			this.colLineHighlight.TabIndex = 8;
			this.colLineHighlight.Click += new System.EventHandler(this.colLineHighlight_Click);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(5, 43);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(123, 13);
			this.label14.TabIndex = 7;
			this.label14.Text = "Current line background:";
			// 
			// bDefaults
			// 
			this.bDefaults.Location = new System.Drawing.Point(11, 145);
			this.bDefaults.Name = "bDefaults";
			this.bDefaults.Size = new System.Drawing.Size(108, 21);
			this.bDefaults.TabIndex = 13;
			this.bDefaults.Text = "Restore Defaults";
			this.bDefaults.UseVisualStyleBackColor = true;
			this.bDefaults.Click += new System.EventHandler(this.bDefaults_Click);
			// 
			// colBackColor
			// 
			this.colBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colBackColor.Location = new System.Drawing.Point(81, 115);
			this.colBackColor.Name = "colBackColor";
			this.colBackColor.Size = new System.Drawing.Size(21, 21);
			this.colBackColor.TabIndex = 12;
			this.colBackColor.Click += new System.EventHandler(this.colBackColor_Click);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(10, 119);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(68, 13);
			this.label18.TabIndex = 11;
			this.label18.Text = "Background:";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label13.Location = new System.Drawing.Point(0, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(118, 13);
			this.label13.TabIndex = 6;
			this.label13.Text = "Editor Color options";
			// 
			// optionsPanel3
			// 
			this.optionsPanel3.Controls.Add(this.chkTabGuides);
			this.optionsPanel3.Controls.Add(this.chkHighlightLine);
			this.optionsPanel3.Controls.Add(this.label12);
			this.optionsPanel3.Location = new System.Drawing.Point(110, 6);
			this.optionsPanel3.Name = "optionsPanel3";
			this.optionsPanel3.Size = new System.Drawing.Size(277, 173);
			this.optionsPanel3.TabIndex = 20;
			// 
			// chkTabGuides
			// 
			this.chkTabGuides.AutoSize = true;
			this.chkTabGuides.Location = new System.Drawing.Point(9, 42);
			this.chkTabGuides.Name = "chkTabGuides";
			this.chkTabGuides.Size = new System.Drawing.Size(111, 17);
			this.chkTabGuides.TabIndex = 8;
			this.chkTabGuides.Text = "Show Tab Guides";
			this.chkTabGuides.UseVisualStyleBackColor = true;
			// 
			// chkHighlightLine
			// 
			this.chkHighlightLine.AutoSize = true;
			this.chkHighlightLine.Location = new System.Drawing.Point(9, 22);
			this.chkHighlightLine.Name = "chkHighlightLine";
			this.chkHighlightLine.Size = new System.Drawing.Size(135, 17);
			this.chkHighlightLine.TabIndex = 7;
			this.chkHighlightLine.Text = "Highlight Selected Line";
			this.chkHighlightLine.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label12.Location = new System.Drawing.Point(0, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(85, 13);
			this.label12.TabIndex = 6;
			this.label12.Text = "Editor options";
			// 
			// fOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 216);
			this.ControlBox = false;
			this.Controls.Add(this.line);
			this.Controls.Add(this.okButton_SaveSettings);
			this.Controls.Add(this.cancelButton_dontSave);
			this.Controls.Add(this.optionsTreeView);
			this.Controls.Add(this.optionsPanel1);
			this.Controls.Add(this.optionsPanel2);
			this.Controls.Add(this.optionsPanel3);
			this.Controls.Add(this.optionsPanel4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "fOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.OptionsForm_Load);
			this.optionsPanel1.ResumeLayout(false);
			this.optionsPanel1.PerformLayout();
			this.optionsPanel2.ResumeLayout(false);
			this.optionsPanel2.PerformLayout();
			this.optionsPanel4.ResumeLayout(false);
			this.optionsPanel4.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.optionsPanel3.ResumeLayout(false);
			this.optionsPanel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Filled from settings in loadColors; the line-highlight value is copied onto its swatch
		/// there.
		/// </summary>
		private Color _LineHighlightColor;
		private Color _BracketForeColor;
		/// <summary>
		/// The FTP test worker. Cancel aborts it, and the check button replaces it with a new one.
		/// </summary>
		Thread testFTPConnectionThread;
		// The registry name of the .lua association that this program makes.
		const string LuaProperName = "Script_Editor.lua";

		/// <summary>
		/// Passed on to the updater dialog opened by "Check now".
		/// </summary>
		fMain mainform;
		
		public fOptions( fMain main )
		{
			this.mainform = main;
			InitializeComponent();
		}
		
		private void OptionsForm_Load(object sender, EventArgs e)
		{
			loadColors();
			// The designer sets TopMost to true; it is cleared here once loading is done.
			this.TopMost = false;
			// The default applies only when the key is missing. Any stored value other than "1"
			// leaves the box unchecked.
			this.autoupdateCheckBox.Checked = DirectIniFile.ReadProfileValue ( Application.StartupPath + @"\settings.conf" , "UPDATER" , "autoupdate" , "1" ) == "1" ? true : false;
			this.optionsPanel1.Visible = true;
			this.optionsPanel1.Enabled = true;
			this.autocompletionCheckBox.Checked = DirectIniFile.ReadProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "autocompletion" , "0") == "1" ? true : false;
			this.chkHighlightLine.Checked = DirectIniFile.ReadProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "highlightline" , "1") == "1" ? true : false;
			this.chkTabGuides.Checked = DirectIniFile.ReadProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "tabguides" , "1") == "1" ? true : false;
			// Checked only when the registry's proper name for .lua is exactly LuaProperName. A
			// different or missing association leaves the box unchecked.
			this.fileAssociationCheckBox.Checked = FileAssociate.GetProperName(".lua") == LuaProperName;
			// Selecting a node raises AfterSelect, which hides panels 2 and 3. The designer leaves
			// those visible too, and all the panels sit at the same spot.
			optionsTreeView.SelectedNode = optionsTreeView.Nodes[0];
		}
		
		void cancelButton_dontSave_Click(object sender, EventArgs e)
		{
			if(testFTPConnectionThread != null && testFTPConnectionThread.ThreadState != ThreadState.Aborted)
				testFTPConnectionThread.Abort();
			Close();
		}
		
		void checkUpdatesButton_Click(object sender, EventArgs e)
		{
			new fUpdater(mainform).ShowDialog();
		}
		void okButton_SaveSettings_Click(object sender, EventArgs e)
		{
			// Colours and flags are written before the association is touched. A registry failure
			// therefore still keeps them.
			saveColors();
			DirectIniFile.WriteProfileValue ( Application.StartupPath + @"\settings.conf" , "UPDATER" , "autoupdate" , this.autoupdateCheckBox.Checked == true ? "1" : "0" );
			DirectIniFile.WriteProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "autocompletion" , this.autocompletionCheckBox.Checked == true ? "1" : "0" );
			DirectIniFile.WriteProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "highlightline" , this.chkHighlightLine.Checked == true ? "1" : "0" );
			DirectIniFile.WriteProfileValue ( Application.StartupPath + @"\settings.conf" , "EDITOR" , "tabguides" , this.chkTabGuides.Checked == true ? "1" : "0" );
			try
			{
				// The registry is changed only on a mismatch, so an unchanged checkbox writes
				// nothing.
				bool associated = FileAssociate.GetProperName(".lua") == LuaProperName;
				if (fileAssociationCheckBox.Checked && !associated)
					FileAssociate.Associate(".lua", LuaProperName);
				else if (!fileAssociationCheckBox.Checked && associated)
					FileAssociate.RemoveAssociation(".lua", LuaProperName);
			}
			catch (System.Security.SecurityException)
			{
				// The dialog still closes after this warning, with the other settings already
				// saved.
				MessageBox.Show("The .lua file association could not be changed: you have no rights to change the registry.", "File association", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Close();
		}
		
		void optionsTreeView_NodeMouseClick(object sender, TreeViewEventArgs e)
		{
			// Maps node index to panel number. For example, "Editor Colors" at index 3 gives i =
			// 4, so optionsPanel4 is shown. No selection gives -1 + 1 = 0, and the panels are left
			// as they are.
			int i = optionsTreeView.SelectedNode != null ? optionsTreeView.SelectedNode.Index : -1;
			i++;
			if (i == 0)
			{}else
			{
				foreach (Control c in this.Controls)
				{
					// Only panels placed directly on the form are checked, so a panel's own
					// children are never toggled.
					if (c is Panel)
					{
						if (c.Name == "optionsPanel" + i.ToString())
						{
							c.Visible = true;
						}else
						{
							c.Visible = false;
						}
					}
				}
			}
		}
		
		void modulesButton_Click(object sender, EventArgs e)
		{
			fServerModules smform = new fServerModules();
			smform.ShowDialog();
		}
		
		void startupResourcesButton_Click(object sender, EventArgs e)
		{
			fStartupResources srform = new fStartupResources();
			srform.ShowDialog();
		}
		
		void checkConnButton_Click(object sender, EventArgs e)
		{
			// Any earlier thread that is not already aborted is aborted first. In every branch, a
			// fresh thread running connectionThread is started.
			if(testFTPConnectionThread != null)
			{
				if(testFTPConnectionThread.ThreadState == ThreadState.Aborted)
				{
					testFTPConnectionThread = new Thread(connectionThread);
					testFTPConnectionThread.Start();
				}else
				{
					testFTPConnectionThread.Abort();
					testFTPConnectionThread = new Thread(connectionThread);
					testFTPConnectionThread.Start();
				}
			}else
			{
				testFTPConnectionThread = new Thread(connectionThread);
				testFTPConnectionThread.Start();
			}
		}
		
		void connectionThread()
		{
			// Runs on the worker thread. It shows the entered server, user and password in a
			// message box and opens no connection.
			MessageBox.Show("Server:\t\t" + ftpServerNameTextBox.Text + "\nUser:\t\t" + ftpUsernameTextBox.Text + "\nPassword:\t" + ftpPasswordTextBox.Text);
		}
		
		void UpdateLbl(object stateInfo)
		{
			
		}
		
		void colLineHighlight_Click(object sender, EventArgs e)
		{
			// The number and line number background swatches share this handler.
			chooseColor((Label)sender);
		}
		
		/// <summary>
		/// The swatch's BackColor is the value that saveColors later stores. Cancelling the dialog
		/// leaves it unchanged.
		/// </summary>
		void chooseColor(Label sender)
		{
			ColorDialog clr = new ColorDialog();
			clr.SolidColorOnly = true;
			// Limits the picker to its basic palette, and AllowFullOpen stops the custom-colour
			// section from opening.
			clr.AnyColor = false;
			clr.AllowFullOpen = false;
			if (clr.ShowDialog() == DialogResult.OK)
				sender.BackColor = clr.Color;
		}
		
		private void loadColors()
		{
			// The integer defaults are used when a key is absent. FromArgb rebuilds the colour
			// from the stored signed integer.
			_LineHighlightColor = Color.FromArgb(DirectIniFile.ReadProfileValue(Application.StartupPath + "/settings.conf", "EDITOR_COLORS", "highlightline", Color.LightSteelBlue.ToArgb()));
			_BracketForeColor = Color.FromArgb(DirectIniFile.ReadProfileValue(Application.StartupPath + "/settings.conf", "EDITOR_COLORS", "BracketForeColor", Color.Black.ToArgb()));
			
			colLineHighlight.BackColor = Color.FromArgb(_LineHighlightColor.ToArgb());
			colBackColor.BackColor = Color.FromArgb(DirectIniFile.ReadProfileValue(Application.StartupPath + "/settings.conf", "EDITOR_COLORS", "backcolor", Color.White.ToArgb()));
		}
		
		private void saveColors()
		{
			// ToArgb is written as a signed decimal. For example, opaque white 0xFFFFFFFF is
			// stored as -1, which loadColors reads back through FromArgb.
			DirectIniFile.WriteProfileValue(Application.StartupPath + @"\settings.conf", "EDITOR_COLORS", "highlightline", colLineHighlight.BackColor.ToArgb().ToString());
			DirectIniFile.WriteProfileValue(Application.StartupPath + @"\settings.conf", "EDITOR_COLORS", "backcolor", colBackColor.BackColor.ToArgb().ToString());
		}
		
		void colBackColor_Click(object sender, EventArgs e)
		{
			chooseColor(colBackColor);
		}
		
		void bDefaults_Click(object sender, EventArgs e)
		{
			// Only the swatches change here. The defaults reach settings.conf only if Save & Close
			// is pressed afterwards.
			colLineHighlight.BackColor = Color.Beige;
			colBackColor.BackColor = Color.White;
		}
	}
}
