// A stand-in for the main application (an unlicensed copy).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using WTRShared.Classes;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 4)
		{
			Console.WriteLine("usage: WTRHost replace|search <text> <replacement> <file>...");
			return 2;
		}
		ChannelServices.RegisterChannel(new IpcServerChannel("WTRChannel"), false);
		IPCData data = new IPCData { SearchOnly = args[0] == "search" };
		IPCFileInfoList list = new IPCFileInfoList { Items = args.Skip(3).Select(a => new FileInfo { Path = a }).ToList() };
		RemotingServices.Marshal(data, "IPCData");
		RemotingServices.Marshal(list, "IPCFileInfoList");
		RemotingServices.Marshal(new IPCProfile { ExtendedSettings = new ExtendedSettings(), SearchConfigurations = new List<SearchConfiguration> { new SearchConfiguration { SearchText = args[1], ReplaceText = args[2] } } }, "IPCProfile");
		Console.CancelKeyPress += (s, e) => e.Cancel = data.Cancel = true;
		// so Ctrl+C reaches this host alone
		Process processor = Process.Start("setsid", "xvfb-run -a mono \"" + AppDomain.CurrentDomain.BaseDirectory + "WTRProcessor.exe\"");
		string shown = null;
		while (!processor.WaitForExit(20))
		{
			string progress = data.CurrentCount + " " + data.FileInfo?.Path + " " + data.Status;
			if (progress != shown)
				Console.WriteLine(shown = progress);
		}
		list.Items.ForEach(i => Console.WriteLine(i.Path + " " + i.Status));
		Console.WriteLine("Finished: " + data.Finished);
		return data.Finished ? 0 : 1;
	}
}
