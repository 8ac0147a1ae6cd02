namespace WTRProcessor
{
	partial class frmMain
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer tmrClose;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tmrClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// tmrClose
			// 
			this.tmrClose.Interval = 2000;
			this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(642, 261);
			this.Name = "frmMain";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.Text = "WTRProcessor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
