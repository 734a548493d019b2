/*
 * Shows a small fixed dialog reporting that a workplace data file could not be opened. The
 * constructor picks the message by whether the given path exists and shows the folder part of that
 * path. One button opens that folder in Explorer and the other closes the dialog.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace selvalin
{
	public class frmOffieMessage : XtraForm
	{
		private string strOfficePath;

		private IContainer components;

		private GroupBox groupBox2;

		private LabelControl lblState;

		private SimpleButton btnOk;

		private SimpleButton simpleButton1;

		private LabelControl lblPath;

		public frmOffieMessage(string astrOfficePath)
		{
			this.InitializeComponent();
			// An existing file that still failed gets the "not a valid data file" message, and a
			// missing one gets "does not exist".
			if (new FileInfo(astrOfficePath).Exists)
			{
				this.lblState.Text = "올바른 자료 파일이 아닙니다.";
			}
			else
			{
				this.lblState.Text = "자료 파일이 존재하지 않습니다.";
			}
			// Replace strips "\office.mdb" wherever it occurs, so "C:\Data\office.mdb" becomes
			// "C:\Data". Other file names are left unchanged.
			this.strOfficePath = astrOfficePath.Replace("\\office.mdb", "");
			this.lblPath.Text = this.strOfficePath;
		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			try
			{
				// The quotes keep a folder path with spaces as one argument. Any error from
				// starting Explorer is ignored.
				Process.Start("explorer.exe", "\"" + this.strOfficePath + "\"");
			}
			catch
			{
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmOffieMessage));
			this.groupBox2 = new GroupBox();
			this.lblState = new LabelControl();
			this.btnOk = new SimpleButton();
			this.simpleButton1 = new SimpleButton();
			this.lblPath = new LabelControl();
			this.groupBox2.SuspendLayout();
			base.SuspendLayout();
			this.groupBox2.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.lblPath);
			this.groupBox2.Controls.Add(this.lblState);
			this.groupBox2.Font = new Font("굴림", 9f);
			this.groupBox2.ForeColor = Color.FromArgb(0, 67, 209);
			this.groupBox2.Location = new Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(287, 104);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.lblState.Appearance.Font = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 129);
			this.lblState.Appearance.ForeColor = Color.Black;
			this.lblState.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.lblState.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblState.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblState.Location = new Point(16, 16);
			this.lblState.Name = "lblState";
			this.lblState.Size = new Size(199, 23);
			this.lblState.TabIndex = 23;
			this.lblState.Text = "자료 파일이 존재하지 않습니다.";
			this.btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.btnOk.Appearance.Font = new Font("굴림", 9f);
			this.btnOk.Appearance.Options.UseFont = true;
			this.btnOk.Location = new Point(230, 122);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(69, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "확  인";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.simpleButton1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.simpleButton1.Appearance.Font = new Font("굴림", 9f);
			this.simpleButton1.Appearance.Options.UseFont = true;
			this.simpleButton1.Location = new Point(11, 122);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new Size(146, 25);
			this.simpleButton1.TabIndex = 16;
			this.simpleButton1.Text = "사업장 경로 바로가기";
			this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
			this.lblPath.Appearance.Font = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 129);
			this.lblPath.Appearance.ForeColor = Color.Black;
			this.lblPath.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.lblPath.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblPath.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblPath.Location = new Point(16, 42);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new Size(265, 56);
			this.lblPath.TabIndex = 24;
			base.AutoScaleDimensions = new SizeF(7f, 14f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(311, 159);
			base.Controls.Add(this.simpleButton1);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.groupBox2);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.LookAndFeel.SkinName = "VS2010";
			base.LookAndFeel.UseDefaultLookAndFeel = false;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmOffieMessage";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "사업장 연결 실패";
			this.groupBox2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
