/*
 * Detects the Windows version and processor architecture once, at construction, and exposes them
 * as public flags. The constructor first asks kernel32 for system info to pick the Platform. It
 * then reads Environment.OSVersion together with GetVersionEx's product type to set one flag per
 * Windows release. CheckOSInfo combines those flags with the service-pack number to decide whether
 * setup may continue, asking the user in interactive runs. Print formats the flags for the log.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Setup
{
    public class SetupOSInfo
    {
        private OperatingSystem osInfo;

        /// <summary>
        /// IA64 machines also report amd64; all is used for an architecture code that matches none
        /// of the handled ones.
        /// </summary>
        public enum Platform
        {
            amd64 = 0,
            x86 = 1,
            all = 2
        };

        /// <summary>
        /// Values of SYSTEM_INFO.wProcessorArchitecture as defined by the Windows API.
        /// </summary>
        private const UInt16 PROCESSOR_ARCHITECTURE_INTEL = 0;
        private const UInt16 PROCESSOR_ARCHITECTURE_IA64 = 6;
        private const UInt16 PROCESSOR_ARCHITECTURE_AMD64 = 9;
        private const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        /// <summary>
        /// Layout must mirror the native OSVERSIONINFOEX. szCSDVersion is an inline 128-character
        /// buffer, and the size field is filled in before the call so the extended fields are
        /// returned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct OSVERSIONINFOEX
        {
            public Int32 dwOSVersionInfoSize;
            public Int32 dwMajorVersion;
            public Int32 dwMinorVersion;
            public Int32 dwBuildNumber;
            public Int32 dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public Int16 wServicePackMajor;
            public Int16 wServicePackMinor;
            public Int16 wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Field order mirrors the native SYSTEM_INFO. The IntPtr and UIntPtr fields keep the
        /// layout right in both 32- and 64-bit processes.
        /// </summary>
        private struct SYSTEM_INFO
        {
            public UInt16 wProcessorArchitecture;
            public UInt16 wReserved;
            public UInt32 dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public UInt32 dwNumberOfProcessors;
            public UInt32 dwProcessorType;
            public UInt32 dwAllocationGranularity;
            public UInt16 wProcessorLevel;
            public UInt16 wProcessorRevision;
        }

        public bool bWinVista;
        public bool bWin7_Server2008R2;
        public bool bWinServer2008R2;
        public bool bWinXP;
        public bool bWin2008;
        public bool bWinServer2003;
        public bool bVistaPlatform;
        public bool bWin8_WinServer2012;
        public bool bWin81_WinServer2012R2;

        /// <summary>
        /// The x86 default is replaced by the constructor.
        /// </summary>
        public Platform CurrentPlatform = Platform.x86;
        /// <summary>
        /// Windows product type: 1 means workstation; any other value is treated as a server
        /// edition below.
        /// </summary>
        private byte productType;

        [DllImport("kernel32.dll")]
        static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        [DllImport("kernel32.dll")]
        static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        [DllImport("kernel32.dll")]
        static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        public SetupOSInfo()
        {
            CurrentPlatform = GetOperationSystemPlatform();
            GetOSVersion();
        }

        public bool CheckOSInfo()
        {
            // sp stays 0 when parsing fails. In that case XP, 2003, Vista, 7 and 2008 fail the
            // check, while Windows 8 and 8.1 still pass.
            int sp = 0;
            try
            {
                // Expects text such as "Service Pack 3": Substring(12) yields " 3", and Parse
                // accepts the leading space, giving 3. An empty string throws and is caught.
                sp = Int32.Parse(osInfo.ServicePack.Substring(12));
            }
            catch (Exception ex)
            {
                Program.Logger.Warn("Unable to parse service pack number. Exception: " + ex.Message);
            }
            // XP x86 needs SP3, while XP on amd64 (which includes 5.2 workstation) needs only SP2.
            // Server 2003, Vista and 2008 need SP2, and 7 / 2008 R2 needs SP1.
            if ((bWinXP && (sp >= 3) && (CurrentPlatform == Platform.x86)) ||
                (bWinXP && (sp >= 2) && (CurrentPlatform == Platform.amd64)) ||
                (bWinServer2003 && (sp >= 2)) ||
                (bWinVista && (sp >= 2)) ||
                (bWin7_Server2008R2 && (sp >= 1)) ||
                (bWin2008 && (sp >= 2)) ||
                (bWin8_WinServer2012) ||    
                (bWin81_WinServer2012R2))
            {
                return true;
            }
            else
            {
                Program.Logger.Error("This OS is not supported.", false);
                if (!Program.IsSilentInstall)
                {
                    // The message asks whether to abort, so answering No means carry on and
                    // returns true.
                    DialogResult res = MessageBox.Show(Program.GetString("ErrorBadWinVer"), "Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    return res == DialogResult.No;
                }
                // In a silent run an unsupported OS fails the check without any prompt.
                return false; 
            }
        }
        
        private void GetOSVersion()
        {
            osInfo = Environment.OSVersion;
            OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            // If this call fails, wProductType keeps its zeroed default, so every test below that
            // requires workstation (1) reads false.
            GetVersionEx(ref osVersionInfo);
            productType = osVersionInfo.wProductType;
            // Version 5.1 is XP; 5.2 also counts as XP when the product type is workstation, and
            // as Server 2003 otherwise.
            bWinXP = (osInfo.Version.Major == 5) && (osInfo.Version.Minor == 1)
                    || (osInfo.Version.Major == 5) && (osInfo.Version.Minor == 2) && (productType == 1);
            bWinServer2003 = (osInfo.Version.Major == 5) && (osInfo.Version.Minor == 2) && (!(productType == 1));
            bWinVista = (osInfo.Version.Major == 6) && (osInfo.Version.Minor == 0) && (productType == 1);
            // Any 6.0 product type other than workstation (1) is Server 2008, domain controllers (2)
            // included.
            bWin2008 = (osInfo.Version.Major == 6) && (osInfo.Version.Minor == 0) && (!(productType == 1));
            // Version 6.1 covers both client and server; bWinServer2008R2 below narrows it to
            // server editions.
            bWin7_Server2008R2 = (osInfo.Version.Major == 6) && (osInfo.Version.Minor == 1);
            bWin8_WinServer2012 = (osInfo.Version.Major == 6) && (osInfo.Version.Minor == 2);
            bWin81_WinServer2012R2 = (osInfo.Version.Major == 6) && (osInfo.Version.Minor == 3);
            bWinServer2008R2 = bWin7_Server2008R2 && (!(productType == 1));
            // True for every 6.x release, including 8 and 8.1.
            bVistaPlatform = (osInfo.Version.Major == 6);
        }

        private Platform GetOperationSystemPlatform()
        {
            SYSTEM_INFO sys_info = new SYSTEM_INFO();
            // From 5.1 on, GetNativeSystemInfo reports the real architecture even to a 32-bit
            // process on a 64-bit OS. GetSystemInfo would report x86 there, so it is used only on
            // older versions.
            if ((Environment.OSVersion.Version.Major > 5) || ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1)))
            {
                GetNativeSystemInfo(ref sys_info);
            }
            else
            {
                GetSystemInfo(ref sys_info);
            }
            switch (sys_info.wProcessorArchitecture)
            {
                case PROCESSOR_ARCHITECTURE_AMD64:
                case PROCESSOR_ARCHITECTURE_IA64:
                    return Platform.amd64;
                case PROCESSOR_ARCHITECTURE_INTEL:
                    return Platform.x86;
                default:
                    return Platform.all;
            }
        }

        public string Print()
        {
            return String.Format("Operating system info. Platform: {0} bWinVista = {1} bWin7_Server2008R2 = {2} "+
                "bWinXP = {3} bWin2008 = {4} bWinServer2003 = {5} bVistaPlatform = {6} bWin8_WinServer2012" +
                " = {7}bWin81_WinServer2012R2 = {8}", CurrentPlatform.ToString(),
                bWinVista, bWin7_Server2008R2, bWinXP, bWin2008, bWinServer2003, bVistaPlatform, bWin8_WinServer2012, bWin81_WinServer2012R2);
        }
    }
}
