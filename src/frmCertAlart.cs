/*
 * The constructor picks one of two messages, and the web id field and register button are visible
 * only when isShowWebId is true. The caller tells the outcomes apart by DialogResult: Abort
 * carries the trimmed strWebId, and OK carries nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace selvalin
{
	/// 제품번호에 웹아이디가 없음을 알린다. isShowWebId 이면 웹아이디를 받아 Abort 로 닫는다.
	public class frmCertAlart : XtraForm
	{
		/// <summary>
		/// This stays "" unless the register button was pressed with a non-blank web id.
		/// </summary>
		public string strWebId = "";
		private LabelControl lblMessage;
		private LabelControl label1;
		private TextEdit Textbox_web_id;
		private SimpleButton Button_regi;
		private SimpleButton Button_ok;

		public frmCertAlart(bool isShowWebId)
		{
			InitializeComponent();
			if (isShowWebId)
			{
				lblMessage.Text = "제품번호에 웹아이디가 등록되어 있지 않습니다.\n홈페이지의 웹아이디를 입력하여 주십시요.";
			}
			else
			{
				lblMessage.Text = "제품번호에 웹아이디가 등록되어 있지 않습니다.\n고객센터로 문의하여 주십시요.";
			}
			label1.Visible = isShowWebId;
			Textbox_web_id.Visible = isShowWebId;
			Button_regi.Visible = isShowWebId;
		}

		private void Button_regi_Click(object sender, EventArgs e)
		{
			// A blank or all-space web id keeps the dialog open and returns the focus to the
			// field.
			if (Textbox_web_id.Text.Trim() == "")
			{
				MessageBox.Show("웹아이디를 입력하여 주십시요.");
				Textbox_web_id.Focus();
				return;
			}
			strWebId = Textbox_web_id.Text.Trim();
			DialogResult = DialogResult.Abort;
		}

		private void Button_ok_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblMessage = new LabelControl();
			this.label1 = new LabelControl();
			this.Textbox_web_id = new TextEdit();
			this.Button_regi = new SimpleButton();
			this.Button_ok = new SimpleButton();
			this.SuspendLayout();
			this.lblMessage.Location = new Point(16, 16);
			this.lblMessage.Name = "lblMessage";
			this.label1.Location = new Point(16, 61);
			this.label1.Name = "label1";
			this.label1.Text = "웹아이디 :";
			this.Textbox_web_id.Location = new Point(84, 58);
			this.Textbox_web_id.Name = "Textbox_web_id";
			this.Textbox_web_id.Size = new Size(160, 20);
			this.Button_regi.Location = new Point(168, 92);
			this.Button_regi.Name = "Button_regi";
			this.Button_regi.Size = new Size(76, 25);
			this.Button_regi.Text = "등  록";
			this.Button_regi.Click += new EventHandler(this.Button_regi_Click);
			this.Button_ok.Location = new Point(252, 92);
			this.Button_ok.Name = "Button_ok";
			this.Button_ok.Size = new Size(76, 25);
			this.Button_ok.Text = "확  인";
			this.Button_ok.Click += new EventHandler(this.Button_ok_Click);
			this.Appearance.Font = new Font("굴림", 9f);
			this.ClientSize = new Size(344, 130);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Textbox_web_id);
			this.Controls.Add(this.Button_regi);
			this.Controls.Add(this.Button_ok);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.LookAndFeel.SkinName = "VS2010";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCertAlart";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "웹아이디 등록";
			this.ResumeLayout(false);
		}
	}
}
