/*
 * Appends each exception, stamped with the current local time, to ErrorLog.txt in the temp folder
 * through one shared instance, keeping nothing in memory.
 */
using System;
using System.IO;

namespace WTRShared.Classes
{
	public class ErrorLogItem
	{
		public ErrorLogItem(Exception exception) => this.Text = DateTime.Now + " " + exception;

		public string Text { get; }
	}

	public class ErrorLog
	{
		public static ErrorLog Instance { get; } = new ErrorLog();

		public void Add(ErrorLogItem item) => File.AppendAllText(Path.GetTempPath() + "ErrorLog.txt", item.Text + Environment.NewLine);
	}
}
