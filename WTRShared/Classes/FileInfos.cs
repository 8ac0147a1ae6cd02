/*
 * Tracks the files of a job. Every assignment to a FileInfo's Status raises OnNewStatus, even when
 * the value is unchanged. The shared FileInfos takes its list by reference from an IPC object and
 * records which file is being processed.
 */
using System;
using System.Collections.Generic;

namespace WTRShared.Classes
{
	/// <summary>
	/// Waiting is the first member, so a new FileInfo starts as Waiting.
	/// </summary>
	public enum FileStatus { Waiting, Processing, Found, NotFound, Replaced, Failed }

	[Serializable]
	public class FileInfo
	{
		private FileStatus _status;

		public EventHandler OnNewStatus;

		public string Path { get; set; }

		public FileStatus Status
		{
			get => this._status;
			set { this._status = value; this.OnNewStatus?.Invoke(this, EventArgs.Empty); }
		}
	}

	public class FileInfos
	{
		private List<FileInfo> _items;

		public static FileInfos Instance { get; } = new FileInfos();
		public FileInfo ActiveFileInfo { get; set; }

		public void AssignFromIPCObject(List<FileInfo> items) => this._items = items;

		/// <summary>
		/// _items starts null, so AssignFromIPCObject must run first. Paths that no longer exist on
		/// disk are dropped.
		/// </summary>
		public List<FileInfo> GetValidItems() => this._items.FindAll(i => System.IO.File.Exists(i.Path));
	}
}
