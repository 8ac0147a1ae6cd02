/*
 * Objects that the host publishes over .NET Remoting. As MarshalByRefObject subclasses they reach
 * a client as proxies, so reads and writes such as Cancel and the progress fields act on the
 * host's instance.
 */
using System;
using System.Collections.Generic;

namespace WTRShared.Classes
{
	public class IPCData : MarshalByRefObject
	{
		public bool SearchOnly { get; set; }
		/// <summary>
		/// Demo stays on unless the host sets it to false.
		/// </summary>
		public bool Demo { get; set; } = true;
		public FileInfo FileInfo { get; set; }
		public FileStatus Status { get; set; }
		public int CurrentCount { get; set; }
		public bool Cancel { get; set; }
		public bool Finished { get; set; }
	}

	public class IPCFileInfoList : MarshalByRefObject
	{
		public List<FileInfo> Items { get; set; }
	}

	public class IPCProfile : MarshalByRefObject
	{
		public ExtendedSettings ExtendedSettings { get; set; }
		public List<SearchConfiguration> SearchConfigurations { get; set; }
	}
}
