/*
 * ExitWindows opens the current process token, looks up the shutdown privilege's LUID, enables it,
 * and only then calls ExitWindowsEx. The option value goes through unchanged, with the force bit
 * added on request.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Setup.WindowsController
{
	/// <summary>
	/// ExitWindowsEx flags.
	/// </summary>
	public enum RestartOptions
	{
		LogOff = 0,
		ShutDown = 1,
		Reboot = 2,
		PowerOff = 8
	}

	/// <summary>
	/// Ends the Windows session; takes the shutdown privilege first.
	/// </summary>
	public static class WindowsController
	{
		private const int EWX_FORCE = 4;
		private const int TOKEN_ADJUST_PRIVILEGES = 0x20;
		private const int TOKEN_QUERY = 0x8;
		private const int SE_PRIVILEGE_ENABLED = 2;
		private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

		/// <summary>
		/// Pack = 4 puts Luid right after the count at offset 4, as in the native struct with one
		/// LUID and attributes pair: 4 + 8 + 4 = 16 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct TOKEN_PRIVILEGES
		{
			public int PrivilegeCount;
			public long Luid;
			public int Attributes;
		}

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool ExitWindowsEx(int flags, int reason);

		/// <summary>
		/// Throws PrivilegeException when the shutdown privilege can't be had.
		/// </summary>
		public static void ExitWindows(RestartOptions how, bool force)
		{
			IntPtr token;
			var privileges = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Attributes = SE_PRIVILEGE_ENABLED };
			// AdjustTokenPrivileges can succeed without assigning the privilege and report that
			// only through the last error, hence the extra check.
			if (!OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token)
				|| !LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, out privileges.Luid)
				|| !AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero)
				|| Marshal.GetLastWin32Error() != 0)
			{
				throw new PrivilegeException("Can't take the privilege " + SE_SHUTDOWN_NAME);
			}
			// Reboot with force gives 2 | 4 = 6.
			ExitWindowsEx((int)how | (force ? EWX_FORCE : 0), 0);
		}
	}
}
