using System.IO;
using System.Windows.Forms;

namespace Setup
{
	/// <summary>
	/// Folders of the setup package, beside the exe.
	/// </summary>
	public static class PackageStructFolders
	{
		/// <summary>
		/// Languages\Setup: one folder per language with its Setup.resources.dll and transform.
		/// </summary>
		public static string ResourcePath = Path.Combine(Application.StartupPath, Constants.ResourceFolderName);
	}
}
