/*
 * Extends the installation table with per-row InstallStatus and InstallResult columns and drives
 * the prerequisite components through detection, install and repair. Each row is matched by its Id
 * to an IPrerequisite from ComponentsInfo, and detection, install and repair skip rows with no
 * match. CheckIfComponentsInstalled fills InstallStatus and clears IsToInstall for components
 * already present; InstallComponents, RepairComponents and SetIsToInstallById then read that
 * status. SetIsToInstall changes IsToInstall from a space-separated Id list, and GetAddRemoveList
 * turns the flags back into such lists.
 */
using System.Data;
using Setup.Prerequisites;

namespace Setup
{
    public class WorkingTable : InstallationTable
    {
        /// <summary>
        /// Looks up the prerequisite handler for a row by its Id.
        /// </summary>
        private readonly ComponentsInfo _componentsInfoTbl;

        public WorkingTable(SetupOSInfo.Platform pl)
            : base(pl)
        {
            _componentsInfoTbl = new ComponentsInfo();
            // Both columns are typed as enums and hold DBNull in each row until a status or result
            // is written.
            InstallationTbl.Columns.Add("InstallStatus", typeof(Constants.InstallStatus));
            InstallationTbl.Columns.Add("InstallResult", typeof(Constants.InstallResult));
        }

        public void CheckIfComponentsInstalled()
        {
            Program.Logger.Info("");
            Program.Logger.Info("START COMPONENTS SEARCH");
            IPrerequisite component;
            Constants.InstallStatus resultStatus;
            foreach (DataRow dataRow in InstallationTbl.Rows)
            {
                // Only distributive rows are probed, so other rows keep no InstallStatus.
                if ((bool)dataRow[TableColumns.IsDistributive])
                {
                    component = _componentsInfoTbl.GetDataById(dataRow[TableColumns.Id].ToString());
                    if (component != null)
                    {
                        Program.Logger.Info("Start checking " + dataRow[TableColumns.Id]);
                        resultStatus = component.IsInstalled(component.DistrPath);
                        dataRow["InstallStatus"] = resultStatus;
                        // Absent and Noinfo leave IsToInstall as the table had it; any other
                        // status clears it.
                        switch (resultStatus)
                        {
                            case Constants.InstallStatus.Absent:
                            case Constants.InstallStatus.Noinfo:
                                break;
                            default:
                                dataRow[TableColumns.IsToInstall] = false;
                                break;
                        }
                        // An outdated component whose row opts in is selected again. For example,
                        // Oldversion with IsToInstallIfOldVersion true is first cleared by the
                        // switch, then set back to true here.
                        if (resultStatus == Constants.InstallStatus.Oldversion && (bool)(dataRow[TableColumns.IsToInstallIfOldVersion]))
                            dataRow[TableColumns.IsToInstall] = true;
                        Program.Logger.Info(dataRow[TableColumns.Id] + ": Status " + resultStatus + " IsToInstall: " + dataRow[TableColumns.IsToInstall]);
                    }
                }
            }
            Program.Logger.Info("STOP COMPONENTS SEARCH");
        }

        public string InstallComponents(WaitDialog dlg)
        {
            Program.Logger.Info("");
            Program.Logger.Info("START COMPONENTS INSTALL");
            string strResult = "";
            IPrerequisite component;
            Constants.InstallResult resultStatus;
            foreach (DataRow dataRow in InstallationTbl.Rows)
            {
                component = _componentsInfoTbl.GetDataById(dataRow[TableColumns.Id].ToString());
                // Components install in table row order, so a row earlier in the table installs
                // before those below it.
                if ((component != null) && ((bool)dataRow[TableColumns.IsToInstall]))
                {
                    Program.Logger.Info("Start installing " + dataRow[TableColumns.Id]);
                    if (dlg != null)
                        dlg.SetText(Program.GetString("Installing") + " " + Program.GetString(dataRow[TableColumns.Id].ToString()));
                    resultStatus = component.Install(component.StartExecutablePath, component.InstallCommandLine);
                    dataRow["InstallResult"] = resultStatus;
                    // The loop stops only when a required (Need) component that was missing or
                    // outdated fails to install. Any other failure is recorded in InstallResult
                    // and the loop continues.
                    if (
                        (resultStatus == Constants.InstallResult.Failure) && ((bool)(dataRow[TableColumns.Need])) &&
                        (((Constants.InstallStatus)dataRow["InstallStatus"] == Constants.InstallStatus.Absent) ||
                         ((Constants.InstallStatus)dataRow["InstallStatus"] == Constants.InstallStatus.Oldversion)))
                    {
                        //Can't switch to strResult = Program.GetString(dataRow[TableColumns.Id].ToString()); because it's localized
                        strResult = dataRow[TableColumns.Id].ToString();
                        Program.Logger.Error("Error installing " + dataRow[TableColumns.Id], false);
                        break;
                    }
                }
            }
            Program.Logger.Info("STOP COMPONENTS INSTALL");
            // Empty unless a required component failed, in which case it holds that row's raw Id.
            return strResult;
        }

        public string RepairComponents(WaitDialog dlg)
        {
            Program.Logger.Info("");
            Program.Logger.Info("START COMPONENTS REPAIR");
            string strResult = "";
            IPrerequisite component;
            string cmdLine;
            Constants.InstallStatus installStatus;
            Constants.InstallResult resultStatus;
            foreach (DataRow dataRow in InstallationTbl.Rows)
            {
                component = _componentsInfoTbl.GetDataById(dataRow[TableColumns.Id].ToString());
                if ((component != null) && ((bool)dataRow[TableColumns.IsToInstall]))
                {
                    // For statuses other than Absent, Oldversion or Installed, the command line
                    // stays empty and the installer runs with no arguments.
                    cmdLine = "";
                    installStatus = (Constants.InstallStatus) dataRow["InstallStatus"];
                    // Missing or outdated components get a normal install; components already
                    // installed get the repair command line.
                    if (installStatus == Constants.InstallStatus.Absent || installStatus == Constants.InstallStatus.Oldversion)
                    {
                        cmdLine = component.InstallCommandLine;
                    }
                    else if (installStatus == Constants.InstallStatus.Installed)
                    {
                        cmdLine = component.RepairCommandLine;
                    }

                    resultStatus = component.Install(component.StartExecutablePath, cmdLine);
                    dataRow["InstallResult"] = resultStatus;
                    // The first failed component is returned; the others still run.
                    if (resultStatus == Constants.InstallResult.Failure && strResult == "")
                        strResult = dataRow[TableColumns.Id].ToString();
                }
            }
            Program.Logger.Info("STOP COMPONENTS REPAIR");
            // Empty when every component succeeded, else the ID of the first that failed.
            return strResult;
        }

        /// <summary>
        /// Acts only on the first row whose Id matches exactly, compared case-sensitively. When
        /// setIfInstalled is true the flag is set unconditionally. Otherwise non-distributive rows
        /// and rows already Installed are left unchanged.
        /// </summary>
        public void SetIsToInstallById(string idStr, bool isToInstall, bool setIfInstalled)
        {
            foreach (DataRow dataRow in InstallationTbl.Rows)
            {
                if (string.Compare((string)dataRow[TableColumns.Id], idStr) == 0)
                {
                    if (setIfInstalled)
                        dataRow[TableColumns.IsToInstall] = isToInstall;
                    else
                    {
                        if (!(bool)dataRow[TableColumns.IsDistributive])
                            break;
                        var itemInstallStatus = (Constants.InstallStatus)dataRow["InstallStatus"];
                        if (itemInstallStatus != Constants.InstallStatus.Installed)
                        {
                            dataRow[TableColumns.IsToInstall] = isToInstall;
                        }
                    }
                    break;
                }
            }
        }

        public void SetIsToInstall(string addComponentsStr, bool isToInstall)
        {
            // Splitting on single spaces turns doubled or trailing spaces into empty entries. For
            // example, "A B " gives "A", "B" and "", and the empty entry is looked up like any
            // other Id.
            string[] pch = addComponentsStr.Split(' ');
            foreach (string s in pch)
            {
                SetIsToInstallById(s, isToInstall, false);
            }
        }

        /// <summary>
        /// Every row lands in exactly one list, each Id followed by a space, e.g. "A B ".
        /// RemoveComponents therefore lists every unselected row, installed or not.
        /// </summary>
        public void GetAddRemoveList(ref string AddComponents, ref string RemoveComponents)
        {
            AddComponents = "";
            RemoveComponents = "";
            foreach (DataRow dr in InstallationTbl.Rows)
            {
                if ((bool)dr[TableColumns.IsToInstall])
                    AddComponents += dr[TableColumns.Id] + " ";
                else
                    RemoveComponents += dr[TableColumns.Id] + " ";
            }
        }
    }
}
