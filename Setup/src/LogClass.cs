using System;
using System.IO;
using System.Windows.Forms;

namespace Setup
{
	/// <summary>
	/// Appends timestamped lines to the setup log; the file is opened on the first line and again
	/// after Close.
	/// </summary>
	public class LogClass
	{
		private readonly string _path;
		private StreamWriter _writer;

		public LogClass(string path)
		{
			_path = path;
		}

		public void Info(string message)
		{
			write("INFO", message);
		}

		public void Warn(string message)
		{
			write("WARN", message);
		}

		/// <summary>
		/// With showMessage the user also sees the error, unless setup runs silently.
		/// </summary>
		public void Error(string message, bool showMessage)
		{
			write("ERROR", message);
			if (showMessage && !Program.IsSilentInstall)
				MessageBox.Show(message, "Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void Close()
		{
			lock (this)
			{
				if (_writer != null)
				{
					_writer.Close();
					_writer = null;
				}
			}
		}

		private void write(string level, string message)
		{
			lock (this)
			{
				if (_writer == null)
					_writer = new StreamWriter(_path, true) { AutoFlush = true };
				_writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, level, message);
			}
		}
	}
}
