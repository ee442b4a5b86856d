/*
 * Shows the installation table as a checkable tree of components, runs an install or repair on the
 * user's choice, and then turns the same form into the finish page. The constructor localizes the
 * form and prepares the shared working table. Load appends the check-box column and builds nodes
 * through FillAdvansedTree and AddNode. Pressing Install writes the check states back through
 * SaveAdvansedTree and SaveNode, derives the add/remove lists, and runs the chosen action on a
 * pool thread through ShowWaitDialog. It then rebuilds the tree from refreshed states and rewires
 * the Cancel button to FinishBtn_Click, with state shared through static Program members such as
 * MainWorkingTable, the component lists and BNeedReboot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

using Setup.Properties;
using AdvancedDataGridView;

using Microsoft.Win32;

namespace Setup
{
    /// <summary>
    /// Wizard page that lists components as a tree. After an install or repair run the same form
    /// becomes the finish page.
    /// </summary>
    public class InstallComponents : Form
    {
        /// <summary>
        /// MainWorkingTable.InstallComponents and RepairComponents both match this signature, so
        /// ShowWaitDialog can run either one and hand it the dialog it created.
        /// </summary>
        public delegate string InstallProcessDelegate(WaitDialog waitDialog);

        /// <summary>
        /// Container for non-control components such as imageStrip; Dispose releases it when the
        /// form is disposed.
        /// </summary>
        private IContainer components;
        private Button InstallBtn;
        private Button CancelBtn;
        private TreeGridView AdvTreeGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ImageList imageStrip;
        private Label TitleText;
        private Panel TitlePicturePanel;
        private Label TitleDescriptionText;
        /// <summary>
        /// Tree column that comes first in the grid, so it holds the indented name cell that
        /// AddNode adds first.
        /// </summary>
        private TreeGridColumn Component;
        private DataGridViewTextBoxColumn IsInstalled;
        /// <summary>
        /// Third grid column, so it shows the ID cell that AddNode places at index 2.
        /// </summary>
        private DataGridViewTextBoxColumn NameColumn;
        private CheckBox isDebugLoggingCheck;

        public InstallComponents()
        {
            InitializeComponent();
            Icon = Resources.install;

            // Runs after InitializeComponent so the localizer finds every control already created.
            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
            // The table must exist before Load, because FillAdvansedTree reads its rows there.
            Program.InitWorkingTable();
        }

        /// <summary>
        /// Shows or hides the debug-logging check box; the finish page sets it to false.
        /// </summary>
        public bool IsCheckVisible
        {
            get
            {
                return isDebugLoggingCheck.Visible;
            }
            set
            {
                isDebugLoggingCheck.Visible = value;
            }
        }

        /// <summary>
        /// Builds the tree from InstallationTbl rows in table order. Each row's Level gives its
        /// depth, with 0 at the top.
        /// </summary>
        private void FillAdvansedTree()
        {
            // The add/remove lists are applied first so each check box starts from the updated
            // IsToInstall value.
            Program.MainWorkingTable.SetIsToInstall(Program.CurrentAddComponents, true);
            Program.MainWorkingTable.SetIsToInstall(Program.CurrentRemoveComponents, false);

            TreeGridNodeCollection nodeCollection = AdvTreeGridView.Nodes;
            TreeGridNode previousNode = null;

            // -1 marks the position above the roots, so only a Level 0 row can be added while
            // nothing has been placed yet.
            int currentLevel = -1;
            int level;
            foreach (DataRow packRow in Program.MainWorkingTable.InstallationTbl.Rows)
            {
                level = (int)packRow[InstallationTable.TableColumns.Level];
                // Climbs currentLevel - level + 1 steps, so the next row is added beside the last
                // node at its level. Example: levels 0,1,1,0 give a root with two children, then a
                // second root.
                if (level <= currentLevel)
                {
                    // Trace for levels 0,1,1: after the child, currentLevel is 1; the next level-1
                    // row gives i = 0, one step up to the root, currentLevel 0, and the row is
                    // then added to the root's Nodes.
                    for (int i = currentLevel - level; i >= 0; i--)
                    {
                        if (previousNode != null && previousNode.Parent != null)
                        {
                            previousNode = previousNode.Parent;
                            nodeCollection = previousNode.Nodes;
                        }
                        else
                        {
                            // A node with no parent is a root, so climbing past it returns to the
                            // grid's top-level collection.
                            previousNode = null;
                            nodeCollection = AdvTreeGridView.Nodes;
                        }
                        currentLevel--;
                    }
                }
                // A row more than one level below the previous added row fails this test and is
                // not added. The first row needs Level 0 to be shown.
                if (level - 1 == currentLevel)
                {
                    previousNode = AddNode(packRow, nodeCollection);
                    // The next row can then nest one level under the node just added.
                    nodeCollection = previousNode.Nodes;
                    currentLevel++;
                }
            }

            // 3 is the check-box column, because AddNode adds cells in the order name, status, ID,
            // check box.
            AdvTreeGridView.UpdateParentNodesCheck(3);
        }

        private void SaveAdvansedTree()
        {
            // With no nodes there is nothing to write back to the table.
            if (AdvTreeGridView.Nodes == null)
            {
                return;
            }

            TreeGridNodeCollection childNodes = AdvTreeGridView.Nodes;
            // Only top-level nodes are iterated here; SaveNode recurses into each subtree.
            foreach (TreeGridNode node in childNodes)
            {
                SaveNode(node);
            }
        }

        /// <summary>
        /// Children are saved before their parent. Cells[2] must hold the ID and Cells[3] a bool,
        /// as AddNode places them.
        /// </summary>
        private void SaveNode(TreeGridNode node)
        {
            if (node.Nodes != null)
            {
                foreach (TreeGridNode childNode in node.Nodes)
                {
                    SaveNode(childNode);
                }
            }
            Program.MainWorkingTable.SetIsToInstallById(node.Cells[2].Value.ToString(), (bool)node.Cells[3].Value, true);
        }

        /// <summary>
        /// The cell order here fixes the indexes that SaveNode and UpdateParentNodesCheck read.
        /// </summary>
        private TreeGridNode AddNode(DataRow nodeRow, TreeGridNodeCollection nodeCollection)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
            // The component ID is used as the resource key for its display name.
            string locName = Program.GetString(nodeRow[InstallationTable.TableColumns.Id].ToString());
            // Without a localized string the raw ID is shown.
            if (string.IsNullOrEmpty(locName))
            {
                locName = nodeRow[InstallationTable.TableColumns.Id].ToString();
            }
            nameCell.Value = locName;

            DataGridViewTextBoxCell isInstalledCell = new DataGridViewTextBoxCell();
            string isInstTxt = "";
            // Only distributive rows get a status text, a style or a lock. Other rows keep an
            // empty status and stay editable.
            if ((bool)nodeRow[InstallationTable.TableColumns.IsDistributive])
            {
                Constants.InstallStatus isInstalled = (Constants.InstallStatus)nodeRow["InstallStatus"];

                // The status text is looked up with the enum member's name as the key.
                isInstTxt = Program.GetString(isInstalled.ToString());
                if ((bool)nodeRow[InstallationTable.TableColumns.Need])
                {
                    nameCell.Style = CellStyles.ReadOnlyStyle;
                    isInstalledCell.Style = CellStyles.ReadOnlyStyle;
                }
                // Installed overrides the read-only style set above. Absent is locked only when
                // the component is required, while Newerversion and Nodistr are always locked.
                switch (isInstalled)
                {
                    case Constants.InstallStatus.Installed:
                        {
                            nameCell.Style = CellStyles.InstalledStyle;
                            isInstalledCell.Style = CellStyles.InstalledStyle;
                            break;
                        }
                    case Constants.InstallStatus.Absent:
                        {
                            row.ReadOnly = (bool)nodeRow[InstallationTable.TableColumns.Need];
                            break;
                        }
                    case Constants.InstallStatus.Newerversion:
                        {
                            row.ReadOnly = true;
                            break;
                        }
                    case Constants.InstallStatus.Nodistr:
                        {
                            nameCell.Style = CellStyles.ErrorStyle;
                            isInstalledCell.Style = CellStyles.ErrorStyle;
                            row.ReadOnly = true;
                            break;
                        }
                }
            }

            isInstalledCell.Value = isInstTxt;
            // A disabled cell keeps its value but cannot be toggled by the user.
            DataGridViewDisableCheckBoxCell isToInstallCell = new DataGridViewDisableCheckBoxCell();
            isToInstallCell.Value = nodeRow[InstallationTable.TableColumns.IsToInstall];
            // Here row.ReadOnly only decides whether the check box is disabled.
            if (row.ReadOnly) 
            {
                isToInstallCell.Enabled = false;
            }

            DataGridViewTextBoxCell IDCell = new DataGridViewTextBoxCell();
            IDCell.Value = nodeRow[InstallationTable.TableColumns.Id].ToString();

            row.Cells.Add(nameCell);
            row.Cells.Add(isInstalledCell);
            row.Cells.Add(IDCell);
            row.Cells.Add(isToInstallCell);

            TreeGridNode node = nodeCollection.Add(nameCell, isInstalledCell, IDCell, isToInstallCell);

            node.ImageIndex = 1;
            // Every rebuild, including the one after an install run, resets distributive rows to
            // Failure.
            if ((bool)nodeRow[InstallationTable.TableColumns.IsDistributive])
            {
                nodeRow["InstallResult"] = Constants.InstallResult.Failure;
            }

            return node;
        }

        private void InstallBtn_Click(object sender, EventArgs e)
        {
            // The form stays hidden while the wait dialog is up; Show at the end brings it back as
            // the finish page.
            this.Hide();

            // The check boxes must be written back before the add/remove lists are taken from the
            // table.
            SaveAdvansedTree();

            // Both static lists are refilled by ref; the rebuild below applies them again in
            // FillAdvansedTree, so the finish view keeps the chosen selection.
            Program.MainWorkingTable.GetAddRemoveList(ref Program.CurrentAddComponents, ref Program.CurrentRemoveComponents);

            if (Program.InstallationAction == Constants.InstallationAction.Install || 
                Program.InstallationAction == Constants.InstallationAction.UpgradeOldVersion)
            {
                // An empty string means success. Any other value is a resource key for the failure
                // text.
                string rValuetxt = ShowWaitDialog(new InstallProcessDelegate(Program.MainWorkingTable.InstallComponents));

                if (string.IsNullOrEmpty(rValuetxt))
                {
                    TitleDescriptionText.Text = Program.GetString("InstallSuccess");
                    // If no installer returned 3010, a restart already pending in Windows can
                    // still require a reboot.
                    if (!Program.BNeedReboot)
                    {
                        Program.BNeedReboot = Program.IsRestartPending();
                    }

                    // The RunOnce entry for the setup executable is cleared only after a
                    // successful install.
                    RegistryParams.ClearRunOnce(Constants.ExeName);
                }
                else
                {
                    TitleDescriptionText.Text = Program.GetString("InstallFailed") + "\n" + Program.GetString(rValuetxt);
                }
            }
            else
            {
                // Repair runs only for the Repair action; other actions leave TitleDescriptionText
                // unchanged.
                if (Program.InstallationAction == Constants.InstallationAction.Repair)
                {
                    // The repair result is read like the install result above. Any other action
                    // runs nothing but still reaches the finish page.
                    string rValuetxt = ShowWaitDialog(new InstallProcessDelegate(Program.MainWorkingTable.RepairComponents));
                    TitleDescriptionText.Text = string.IsNullOrEmpty(rValuetxt) ? Program.GetString("InstallSuccess")
                        : Program.GetString("InstallFailed") + "\n" + Program.GetString(rValuetxt);
                }
            }

            // Rebuilds with fresh install states for the finish view.
            AdvTreeGridView.Nodes.Clear();
            // Refreshes each component's install status so AddNode styles the rows by the outcome
            // of the run.
            Program.MainWorkingTable.CheckIfComponentsInstalled();
            FillAdvansedTree();

            CancelBtn.Text = Program.GetString("Finish");
            // The old handler is detached first so the button stops calling Program.Exit once it
            // reads Finish.
            CancelBtn.Click -= new System.EventHandler(CancelBtn_Click);
            CancelBtn.Click += new System.EventHandler(FinishBtn_Click);
            InstallBtn.Visible = false;
            // The column is found by the name given to it in InstallComponents_Load.
            AdvTreeGridView.Columns["IsToInstallTreeColumn"].Visible = false;

            TitleText.Text = Program.GetString("InstallFinished");

            IsCheckVisible = false;

            Show();
        }

        /// <summary>
        /// Runs installProc on a pool thread and pumps messages every 50 ms so the dialog keeps
        /// repainting. EndInvoke rethrows any exception from installProc.
        /// </summary>
        private string ShowWaitDialog(InstallProcessDelegate installProc)
        {
            // The using block disposes the wait dialog after EndInvoke returns or throws.
            using (WaitDialog waitDialog = new WaitDialog())
            {
                IAsyncResult asyncResult = installProc.BeginInvoke(waitDialog, null, null);
                waitDialog.Show();
                while (!asyncResult.AsyncWaitHandle.WaitOne(50, true))
                {
                    Application.DoEvents();
                }
                // Returns installProc's string, which the caller treats as an empty success value
                // or a failure resource key.
                return installProc.EndInvoke(asyncResult);
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Before an install this button leaves through Program.Exit; after it, FinishBtn_Click
            // leaves through Application.Exit instead.
            Program.Exit();
        }

        private void FinishBtn_Click(object sender, EventArgs e)
        {
            // BNeedReboot is set by an installer that returned 3010 or by the pending-restart
            // check after a successful install.
            if (Program.BNeedReboot)
            {
                // The form's own title serves as the message box caption.
                DialogResult res = MessageBox.Show(Program.GetString("RebootRequest"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (res == DialogResult.Yes)
                {
                    SetupHelpClass.RebootSystem();
                }
            }
            // Reached whether or not the reboot was accepted.
            Application.Exit();
        }

        private void InstallComponents_Load(object sender, EventArgs e)
        {
            // Added here, after the designer columns, so it lands at index 3. It must precede
            // FillAdvansedTree, and InstallBtn_Click hides it by this name.
            var column = new DataGridViewDisableCheckBoxColumn { Name = "IsToInstallTreeColumn", HeaderText = Program.GetString("IsToInstallTreeColumnHeaderText") };
            AdvTreeGridView.Columns.Add(column);
            FillAdvansedTree();
            // Setting Checked raises CheckedChanged, which writes the same value back to
            // Program.IsDebug.
            isDebugLoggingCheck.Checked = Program.IsDebug;
        }

        private void isDebugLoggingCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the setting as soon as the box is toggled, not when Install is pressed.
            Program.IsDebug = isDebugLoggingCheck.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases imageStrip, which was created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls take their text, size and position from the form's resources by name. The grid
        /// receives only Component, IsInstalled and NameColumn here, which puts the later check-box
        /// column at index 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallComponents));
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle componentStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle isInstalledStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nameStyle = new DataGridViewCellStyle();
            this.InstallBtn = new Button();
            this.CancelBtn = new Button();
            this.imageStrip = new ImageList(this.components);
            this.TitleText = new Label();
            this.TitlePicturePanel = new Panel();
            this.TitleDescriptionText = new Label();
            this.AdvTreeGridView = new TreeGridView();
            this.Component = new TreeGridColumn();
            this.IsInstalled = new DataGridViewTextBoxColumn();
            this.NameColumn = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.isDebugLoggingCheck = new CheckBox();
            this.TitlePicturePanel.SuspendLayout();
            ((ISupportInitialize)this.AdvTreeGridView).BeginInit();
            this.SuspendLayout();
            // 
            // InstallBtn
            // 
            resources.ApplyResources(this.InstallBtn, "InstallBtn");
            this.InstallBtn.Name = "InstallBtn";
            this.InstallBtn.UseVisualStyleBackColor = true;
            this.InstallBtn.Click += new EventHandler(this.InstallBtn_Click);
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            // 
            // imageStrip
            // 
            this.imageStrip.ColorDepth = ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageStrip, "imageStrip");
            this.imageStrip.TransparentColor = Color.Transparent;
            // 
            // TitleText
            // 
            resources.ApplyResources(this.TitleText, "TitleText");
            this.TitleText.BackColor = Color.Transparent;
            this.TitleText.Name = "TitleText";
            // 
            // TitlePicturePanel
            // 
            this.TitlePicturePanel.BackgroundImage = Resources.small;
            this.TitlePicturePanel.Controls.Add(this.TitleDescriptionText);
            this.TitlePicturePanel.Controls.Add(this.TitleText);
            resources.ApplyResources(this.TitlePicturePanel, "TitlePicturePanel");
            this.TitlePicturePanel.Name = "TitlePicturePanel";
            // 
            // TitleDescriptionText
            // 
            this.TitleDescriptionText.BackColor = Color.Transparent;
            resources.ApplyResources(this.TitleDescriptionText, "TitleDescriptionText");
            this.TitleDescriptionText.Name = "TitleDescriptionText";
            // 
            // AdvTreeGridView
            // 
            this.AdvTreeGridView.AllowUserToAddRows = false;
            this.AdvTreeGridView.AllowUserToDeleteRows = false;
            this.AdvTreeGridView.AllowUserToResizeColumns = false;
            this.AdvTreeGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.AdvTreeGridView, "AdvTreeGridView");
            this.AdvTreeGridView.BackgroundColor = SystemColors.Control;
            this.AdvTreeGridView.BorderStyle = BorderStyle.Fixed3D;
            this.AdvTreeGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.AdvTreeGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Tahoma", 8.25F);
            headerStyle.ForeColor = SystemColors.ControlText;
            headerStyle.SelectionBackColor = SystemColors.Control;
            headerStyle.SelectionForeColor = SystemColors.ControlText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.AdvTreeGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            this.AdvTreeGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.AdvTreeGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.Component,
                this.IsInstalled,
                this.NameColumn});
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Control;
            defaultStyle.Font = new Font("Tahoma", 8.25F);
            defaultStyle.ForeColor = SystemColors.Control;
            defaultStyle.SelectionBackColor = SystemColors.Control;
            defaultStyle.SelectionForeColor = SystemColors.Control;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.AdvTreeGridView.DefaultCellStyle = defaultStyle;
            this.AdvTreeGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.AdvTreeGridView.EnableHeadersVisualStyles = false;
            this.AdvTreeGridView.GridColor = SystemColors.Control;
            this.AdvTreeGridView.ImageList = null;
            this.AdvTreeGridView.Name = "AdvTreeGridView";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Tahoma", 8.25F);
            rowHeaderStyle.ForeColor = SystemColors.ControlText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Control;
            rowHeaderStyle.SelectionForeColor = SystemColors.ControlText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.AdvTreeGridView.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.AdvTreeGridView.RowHeadersVisible = false;
            this.AdvTreeGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.BackColor = SystemColors.Control;
            rowsStyle.ForeColor = SystemColors.ControlText;
            rowsStyle.SelectionBackColor = SystemColors.Control;
            rowsStyle.SelectionForeColor = SystemColors.ControlText;
            this.AdvTreeGridView.RowsDefaultCellStyle = rowsStyle;
            this.AdvTreeGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AdvTreeGridView.ShowEditingIcon = false;
            this.AdvTreeGridView.ShowLines = false;
            // 
            // Component
            // 
            componentStyle.BackColor = Color.Transparent;
            componentStyle.SelectionBackColor = Color.Transparent;
            this.Component.DefaultCellStyle = componentStyle;
            this.Component.DefaultNodeImage = null;
            resources.ApplyResources(this.Component, "Component");
            this.Component.Name = "Component";
            this.Component.ReadOnly = true;
            this.Component.Resizable = DataGridViewTriState.False;
            this.Component.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsInstalled
            // 
            isInstalledStyle.BackColor = Color.Transparent;
            isInstalledStyle.SelectionBackColor = Color.Transparent;
            this.IsInstalled.DefaultCellStyle = isInstalledStyle;
            resources.ApplyResources(this.IsInstalled, "IsInstalled");
            this.IsInstalled.Name = "IsInstalled";
            this.IsInstalled.ReadOnly = true;
            this.IsInstalled.Resizable = DataGridViewTriState.False;
            this.IsInstalled.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NameColumn
            // 
            nameStyle.BackColor = Color.Transparent;
            nameStyle.SelectionBackColor = Color.Transparent;
            this.NameColumn.DefaultCellStyle = nameStyle;
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            this.NameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            resources.ApplyResources(this.NameColumn, "NameColumn");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // isDebugLoggingCheck
            // 
            resources.ApplyResources(this.isDebugLoggingCheck, "isDebugLoggingCheck");
            this.isDebugLoggingCheck.Name = "isDebugLoggingCheck";
            this.isDebugLoggingCheck.UseVisualStyleBackColor = true;
            this.isDebugLoggingCheck.CheckedChanged += new EventHandler(this.isDebugLoggingCheck_CheckedChanged);
            // 
            // InstallComponents
            // 
            this.AcceptButton = this.InstallBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ControlBox = false;
            this.Controls.Add(this.isDebugLoggingCheck);
            this.Controls.Add(this.AdvTreeGridView);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.InstallBtn);
            this.Controls.Add(this.TitlePicturePanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallComponents";
            this.Load += new EventHandler(this.InstallComponents_Load);
            this.TitlePicturePanel.ResumeLayout(false);
            this.TitlePicturePanel.PerformLayout();
            ((ISupportInitialize)this.AdvTreeGridView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
