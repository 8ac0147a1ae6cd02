/*
 * Runs search-and-replace over a list of files. ReplaceInDocuments takes the files in order, makes
 * each one the active file, raises the before and after events, and stores the status that Process
 * returns. Process reads the search pairs and the case setting from Profile.Instance, so that
 * profile must be filled before a run. A failing file is logged and marked Failed instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WTRShared.Classes
{
	public class Processor
	{
		private readonly bool _searchOnly, _demo;

		public EventHandler OnBeforeFileProcessed, OnAfterFileProcessed;
		public bool Cancel { get; set; }

		public Processor(bool searchOnly, bool demo)
		{
			this._searchOnly = searchOnly;
			this._demo = demo;
		}

		public void ReplaceInDocuments(List<FileInfo> fileInfos)
		{
			// Cancel is checked before each file. In demo mode the loop stops after indices 0 to
			// 2, so a fourth file keeps its earlier status.
			for (int i = 0; i < fileInfos.Count && !this.Cancel && !(this._demo && i == 3); i++)
			{
				FileInfo fileInfo = FileInfos.Instance.ActiveFileInfo = fileInfos[i];
				this.OnBeforeFileProcessed?.Invoke(this, EventArgs.Empty);
				fileInfo.Status = FileStatus.Processing;
				// Processing is set first, so OnNewStatus listeners see the file as in progress
				// while it is read and written.
				fileInfo.Status = this.Process(fileInfo.Path);
				this.OnAfterFileProcessed?.Invoke(this, EventArgs.Empty);
			}
		}

		private FileStatus Process(string path)
		{
			try
			{
				string text = File.ReadAllText(path);
				bool found = false;
				// Case is ignored unless MatchCase is set. Each non-empty pair runs on the text
				// left by the previous pair, so a later pair can match an earlier replacement.
				RegexOptions options = Profile.Instance.ExtendedSettings.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
				// an evaluator keeps $ literal
				foreach (SearchConfiguration configuration in Profile.Instance.SearchConfigurations)
					if (!string.IsNullOrEmpty(configuration.SearchText))
						text = Regex.Replace(text, Regex.Escape(configuration.SearchText), m => { found = true; return configuration.ReplaceText; }, options);
				if (!found)
					return FileStatus.NotFound;
				// Search-only mode reports the match but leaves the file unchanged.
				if (this._searchOnly)
					return FileStatus.Found;
				File.WriteAllText(path, text);
				return FileStatus.Replaced;
			}
			catch (Exception e)
			{
				ErrorLog.Instance.Add(new ErrorLogItem(e));
				return FileStatus.Failed;
			}
		}
	}
}
