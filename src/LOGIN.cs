/*
 * A login dialog that checks the id and password with Db_load_user; on a match it copies the
 * user's id and num into the MAIN instance and closes with OK, otherwise it stays open with a
 * message.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace selvalin
{
	/// 사용자 로그인
	public class LOGIN : XtraForm
	{
		private MAIN main;
		private DBCONN Dbconn;
		private LabelControl label1;
		private LabelControl label2;
		private TextEdit Textbox_id;
		private TextEdit Textbox_pass;
		private SimpleButton Button_login;
		private SimpleButton Button_cancel;

		public LOGIN(MAIN main, DBCONN Dbconn)
		{
			this.main = main;
			this.Dbconn = Dbconn;
			InitializeComponent();
		}

		private void Button_login_Click(object sender, EventArgs e)
		{
			if (Textbox_id.Text.Trim() == "")
			{
				MessageBox.Show("아이디를 입력하여 주십시요.");
				Textbox_id.Focus();
				return;
			}
			// The id is trimmed but the password is not, so spaces before or after a password are
			// part of it.
			DataTable user = Dbconn.Db_load_user(Textbox_id.Text.Trim(), Textbox_pass.Text);
			if (user.Rows.Count == 0)
			{
				MessageBox.Show("아이디 또는 비밀번호가 올바르지 않습니다.");
				Textbox_pass.Focus();
				// After a failed match, the focus moves to the password with its text selected, so
				// typing replaces it.
				Textbox_pass.SelectAll();
				return;
			}
			// The caller reads the logged-in user from main.id and main.user_num, not from this
			// form.
			main.id = user.Rows[0]["id"].ToString();
			main.user_num = Convert.ToInt32(user.Rows[0]["num"]);
			DialogResult = DialogResult.OK;
		}

		private void Button_cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent()
		{
			this.label1 = new LabelControl();
			this.label2 = new LabelControl();
			this.Textbox_id = new TextEdit();
			this.Textbox_pass = new TextEdit();
			this.Button_login = new SimpleButton();
			this.Button_cancel = new SimpleButton();
			this.SuspendLayout();
			this.label1.Location = new Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Text = "아이디 :";
			this.label2.Location = new Point(16, 47);
			this.label2.Name = "label2";
			this.label2.Text = "비밀번호 :";
			this.Textbox_id.Location = new Point(84, 16);
			this.Textbox_id.Name = "Textbox_id";
			this.Textbox_id.Size = new Size(150, 20);
			this.Textbox_pass.Location = new Point(84, 44);
			this.Textbox_pass.Name = "Textbox_pass";
			this.Textbox_pass.Properties.PasswordChar = '*';
			this.Textbox_pass.Size = new Size(150, 20);
			this.Button_login.Location = new Point(74, 78);
			this.Button_login.Name = "Button_login";
			this.Button_login.Size = new Size(76, 25);
			this.Button_login.Text = "로그인";
			this.Button_login.Click += new EventHandler(this.Button_login_Click);
			this.Button_cancel.Location = new Point(158, 78);
			this.Button_cancel.Name = "Button_cancel";
			this.Button_cancel.Size = new Size(76, 25);
			this.Button_cancel.Text = "취  소";
			this.Button_cancel.Click += new EventHandler(this.Button_cancel_Click);
			this.AcceptButton = this.Button_login;
			this.Appearance.Font = new Font("굴림", 9f);
			this.ClientSize = new Size(252, 116);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Textbox_id);
			this.Controls.Add(this.Textbox_pass);
			this.Controls.Add(this.Button_login);
			this.Controls.Add(this.Button_cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.LookAndFeel.SkinName = "VS2010";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LOGIN";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "로그인";
			this.ResumeLayout(false);
		}
	}
}
