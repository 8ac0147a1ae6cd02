/*
 * Runs the processor on four temp files holding "Hello", "hi", "hello" and "hello". It searches
 * for "hello" and replaces it with "$1", which shows that $ stays literal. The constructor resets
 * the shared Profile and deletes the error log before each test, because both are process-wide.
 * One test publishes the remoting objects that frmMain reads and expects frmMain's constructor
 * alone to run the job. The other tests drive Processor directly or start the processor executable
 * on its own.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using WTRProcessor;
using WTRShared.Classes;
using Xunit;
using FileInfo = WTRShared.Classes.FileInfo;

public class ProcessorTests
{
	/// <summary>
	/// This is the same path that ErrorLog appends to.
	/// </summary>
	static readonly string Log = Path.GetTempPath() + "ErrorLog.txt";

	public ProcessorTests()
	{
		Profile.Instance.ExtendedSettings = new ExtendedSettings();
		Profile.Instance.SearchConfigurations = new List<SearchConfiguration> { new SearchConfiguration { SearchText = "hello", ReplaceText = "$1" } };
		File.Delete(Log);
	}

	static List<FileInfo> Files() => new List<string> { "Hello", "hi", "hello", "hello" }.ConvertAll(text =>
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, text);
		return new FileInfo { Path = path };
	});

	static string Statuses(List<FileInfo> files) => string.Join(" ", files.ConvertAll(i => i.Status));

	[Fact]
	public void JobRunsThroughFrmMain()
	{
		List<FileInfo> files = Files();
		// The fourth path does not exist, and the expected statuses cover only three items.
		files[3].Path = "missing";
		IPCData data = new IPCData();
		IPCFileInfoList list = new IPCFileInfoList { Items = files };
		IChannel channel = new IpcServerChannel("test", "WTRChannel");
		ChannelServices.RegisterChannel(channel, false);
		RemotingServices.Marshal(data, "IPCData");
		RemotingServices.Marshal(list, "IPCFileInfoList");
		RemotingServices.Marshal(new IPCProfile { ExtendedSettings = Profile.Instance.ExtendedSettings, SearchConfigurations = Profile.Instance.SearchConfigurations }, "IPCProfile");
		new frmMain();
		ChannelServices.UnregisterChannel(channel);
		Assert.Equal("$1", File.ReadAllText(files[0].Path));
		// MatchCase is false by default, so "Hello" is replaced as well.
		Assert.Equal("Replaced NotFound Replaced", Statuses(list.Items));
		Assert.Equal(3, data.CurrentCount);
		Assert.True(data.Finished);
	}

	[Fact]
	public void SearchOnlyKeepsFilesAndMatchCaseKeepsCase()
	{
		List<FileInfo> files = Files();
		Profile.Instance.ExtendedSettings.MatchCase = true;
		new Processor(true, false).ReplaceInDocuments(files);
		// With MatchCase on, "Hello" is NotFound. Search-only marks the two "hello" files Found
		// and leaves their text as it was.
		Assert.Equal("NotFound NotFound Found Found", Statuses(files));
		Assert.Equal("hello", File.ReadAllText(files[2].Path));
	}

	[Fact]
	public void FailedFileIsLoggedAndRunStopsAtDemoLimitAndAfterCancel()
	{
		List<FileInfo> files = Files();
		// A directory path makes File.ReadAllText throw, so the second file fails and gets logged.
		files[1].Path = Path.GetTempPath();
		new Processor(false, true).ReplaceInDocuments(files);
		Assert.True(File.Exists(Log));
		// Demo mode stops before the fourth file, which keeps its default Waiting status.
		Assert.Equal("Replaced Failed Replaced Waiting", Statuses(files));
		Processor processor = new Processor(false, false);
		// Cancelling after the first file: that file now holds "$1" and is NotFound, and the other
		// files keep their earlier statuses.
		processor.OnAfterFileProcessed = (s, e) => processor.Cancel = true;
		processor.ReplaceInDocuments(files);
		Assert.Equal("NotFound Failed Replaced Waiting", Statuses(files));
	}

	[Fact]
	public void ProcessorStartedAloneLogsAndExits()
	{
		// No host channel is published here, so the processor is expected to log an error and
		// still exit with code 0.
		Process process = Process.Start(typeof(frmMain).Assembly.Location);
		process.WaitForExit();
		Assert.Equal(0, process.ExitCode);
		Assert.True(File.Exists(Log));
	}
}
