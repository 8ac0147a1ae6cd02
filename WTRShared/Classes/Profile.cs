/*
 * Holds the process-wide settings that Processor reads: case sensitivity and the ordered search
 * and replace pairs. Both start null and must be set before any processing.
 */
using System;
using System.Collections.Generic;

namespace WTRShared.Classes
{
	public class Profile
	{
		public static Profile Instance { get; } = new Profile();
		public ExtendedSettings ExtendedSettings { get; set; }
		public List<SearchConfiguration> SearchConfigurations { get; set; }
	}

	[Serializable]
	public class ExtendedSettings
	{
		public bool MatchCase { get; set; }
	}

	[Serializable]
	public class SearchConfiguration
	{
		public string SearchText { get; set; }
		public string ReplaceText { get; set; }
	}
}
