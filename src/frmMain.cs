using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using WTRShared.Classes;

namespace WTRProcessor
{
	public partial class frmMain : Form
	{
		private IpcClientChannel _channel;
		private IPCData _ipcData;
		private IPCFileInfoList _ipcFileInfoList;
		private IPCProfile _ipcProfile;
		private Processor _processor;

		/// <summary>
		/// The whole job runs inside the constructor.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();

			try
			{
				// create the ipc channel
				this._channel = new IpcClientChannel();

				// register the ipc channel for use
				ChannelServices.RegisterChannel(this._channel, false);

				// instanciate a reference to the remote ipcdata object
				this._ipcData = (IPCData)System.Activator.GetObject(typeof(IPCData), "ipc://WTRChannel/IPCData");

				// instanciate a reference to the remote ipcfileinfolist object
				this._ipcFileInfoList = (IPCFileInfoList)System.Activator.GetObject(typeof(IPCFileInfoList), "ipc://WTRChannel/IPCFileInfoList");

				// instanciate a reference to the remote ipcprofile object
				this._ipcProfile = (IPCProfile)System.Activator.GetObject(typeof(IPCProfile), "ipc://WTRChannel/IPCProfile");

				// initialize the Profile singleton object
				Profile.Instance.ExtendedSettings = this._ipcProfile.ExtendedSettings;
				Profile.Instance.SearchConfigurations = this._ipcProfile.SearchConfigurations;

				// initialize the FileInfos singleton object
				FileInfos.Instance.AssignFromIPCObject(this._ipcFileInfoList.Items);

				// instanciate the processor and pass the options from the UI
				this._processor = new Processor(this._ipcData.SearchOnly, this._ipcData.Demo);

				// register the Before file processed event
				this._processor.OnBeforeFileProcessed = delegate (object sender, EventArgs e)
				{
					this._ipcData.FileInfo = FileInfos.Instance.ActiveFileInfo;
					this._ipcData.Status = FileInfos.Instance.ActiveFileInfo.Status;

					// Each active file gets its own status handler, so status changes during
					// processing reach the main application as they happen; these handlers are
					// cleared after the run.
					FileInfos.Instance.ActiveFileInfo.OnNewStatus = delegate (object source, EventArgs args)
					{
						this._ipcData.Status = FileInfos.Instance.ActiveFileInfo.Status;
					};
				};

				// register the After file processed event
				this._processor.OnAfterFileProcessed = delegate (object sender, EventArgs e)
				{
					try
					{
						this._ipcData.CurrentCount += 1;

						// Cancellation is checked only after each file, so a file already in
						// progress is finished before the processor stops.
						if (this._ipcData.Cancel)
							this._processor.Cancel = true;
					}
					catch
					{ }
				};

				// execute the actual task
				this._processor.ReplaceInDocuments(FileInfos.Instance.GetValidItems());

				// cleanup
				FileInfos.Instance.GetValidItems().ForEach((i) => { i.OnNewStatus = null; });

				// sync back the files list
				this._ipcFileInfoList.Items = FileInfos.Instance.GetValidItems();

				// indicate the task has finished
				this._ipcData.Finished = true;
			}
			catch (Exception ee)
			{
				ErrorLog.Instance.Add(new ErrorLogItem(ee));
			}
			finally
			{
				// The close timer is armed in finally, so the process shuts itself down about 2
				// seconds later even when the job above throws.
				this.tmrClose.Enabled = true;
			}
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				ChannelServices.UnregisterChannel(this._channel);
			}
			catch(Exception ee)
			{
				ErrorLog.Instance.Add(new ErrorLogItem(ee));
			}
		}

		private void tmrClose_Tick(object sender, EventArgs e)
		{
			Application.ExitThread();
			// ExitThread only ends this thread's message loop; Exit then ends the whole process
			// with code 0.
			Environment.Exit(0);
		}
	}
}
