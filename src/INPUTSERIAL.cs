/*
 * A startup dialog with three choices. Registering opens ASIGNMENT and then re-reads the state
 * with SYSCHECK.check_version; trial writes count "-2". The state ends up in ins for the caller,
 * and OK tells the caller the dialog finished with a usable state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace selvalin
{
	/// 처음 실행할 때: 제품 등록, 체험판 사용, 취소 중에서 고른다.
	public class INPUTSERIAL : XtraForm
	{
		public int ins;
		private SYSCHECK sys = new SYSCHECK();
		private LabelControl label1;
		private SimpleButton Button_regi;
		private SimpleButton Button_trial;
		private SimpleButton Button_cancel;

		public INPUTSERIAL()
		{
			InitializeComponent();
		}

		private void Button_regi_Click(object sender, EventArgs e)
		{
			using (ASIGNMENT asignment = new ASIGNMENT())
			{
				asignment.ShowDialog(this);
			}
			// When the state read back is 0 or negative, the dialog stays open so the user can
			// choose again.
			ins = sys.check_version();
			if (ins > 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void Button_trial_Click(object sender, EventArgs e)
		{
			// The trial choice stores an empty serial and count "-2", the same value check_version
			// later reports as a trial.
			sys.regi_insert(new string[] { "", "-2" });
			ins = -2;
			DialogResult = DialogResult.OK;
		}

		private void Button_cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent()
		{
			this.label1 = new LabelControl();
			this.Button_regi = new SimpleButton();
			this.Button_trial = new SimpleButton();
			this.Button_cancel = new SimpleButton();
			this.SuspendLayout();
			this.label1.Appearance.Font = new Font("굴림", 9f);
			this.label1.Location = new Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Text = "제품을 등록하시거나 체험판으로 사용하실 수 있습니다.";
			this.Button_regi.Appearance.Font = new Font("굴림", 9f);
			this.Button_regi.Location = new Point(16, 56);
			this.Button_regi.Name = "Button_regi";
			this.Button_regi.Size = new Size(100, 25);
			this.Button_regi.Text = "제품 등록";
			this.Button_regi.Click += new EventHandler(this.Button_regi_Click);
			this.Button_trial.Appearance.Font = new Font("굴림", 9f);
			this.Button_trial.Location = new Point(124, 56);
			this.Button_trial.Name = "Button_trial";
			this.Button_trial.Size = new Size(100, 25);
			this.Button_trial.Text = "체험판 사용";
			this.Button_trial.Click += new EventHandler(this.Button_trial_Click);
			this.Button_cancel.Appearance.Font = new Font("굴림", 9f);
			this.Button_cancel.Location = new Point(232, 56);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new Size(100, 25);
			this.Button_cancel.Text = "취  소";
			this.Button_cancel.Click += new EventHandler(this.Button_cancel_Click);
			this.Appearance.Font = new Font("굴림", 9f);
			this.ClientSize = new Size(348, 96);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Button_regi);
			this.Controls.Add(this.Button_trial);
			this.Controls.Add(this.Button_cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.LookAndFeel.SkinName = "VS2010";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTSERIAL";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "제품 등록";
			this.ResumeLayout(false);
		}
	}
}
