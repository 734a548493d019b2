/*
 * A dialog that saves the office title, owner and phone number through Db_save_config and closes
 * with OK; a blank title keeps it open and puts the focus on the title box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace selvalin
{
	/// 사업장 정보 입력
	public class INPUTCONFIG : XtraForm
	{
		private DBCONN Dbconn;
		private LabelControl label1;
		private LabelControl label2;
		private LabelControl label3;
		public TextEdit Textbox_office_names;
		private TextEdit Textbox_office_owner;
		private TextEdit Textbox_office_tel;
		private SimpleButton Button_save;

		public INPUTCONFIG(DBCONN Dbconn, int type, int num, MAIN main)
		{
			this.Dbconn = Dbconn;
			InitializeComponent();
		}

		private void Button_save_Click(object sender, EventArgs e)
		{
			if (Textbox_office_names.Text.Trim() == "")
			{
				MessageBox.Show("사업장명을 입력하여 주십시요.");
				Textbox_office_names.Focus();
				return;
			}
			// Only the title is trimmed; the owner and phone are stored exactly as typed.
			Dbconn.Db_save_config(Textbox_office_names.Text.Trim(), Textbox_office_owner.Text, Textbox_office_tel.Text);
			// Setting DialogResult closes the modal dialog and passes OK to the caller.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.label1 = new LabelControl();
			this.label2 = new LabelControl();
			this.label3 = new LabelControl();
			this.Textbox_office_names = new TextEdit();
			this.Textbox_office_owner = new TextEdit();
			this.Textbox_office_tel = new TextEdit();
			this.Button_save = new SimpleButton();
			this.SuspendLayout();
			this.label1.Location = new Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Text = "사업장명 :";
			this.label2.Location = new Point(16, 47);
			this.label2.Name = "label2";
			this.label2.Text = "대표자 :";
			this.label3.Location = new Point(16, 75);
			this.label3.Name = "label3";
			this.label3.Text = "전화번호 :";
			this.Textbox_office_names.Location = new Point(90, 16);
			this.Textbox_office_names.Name = "Textbox_office_names";
			this.Textbox_office_names.Size = new Size(200, 20);
			this.Textbox_office_owner.Location = new Point(90, 44);
			this.Textbox_office_owner.Name = "Textbox_office_owner";
			this.Textbox_office_owner.Size = new Size(200, 20);
			this.Textbox_office_tel.Location = new Point(90, 72);
			this.Textbox_office_tel.Name = "Textbox_office_tel";
			this.Textbox_office_tel.Size = new Size(200, 20);
			this.Button_save.Location = new Point(210, 104);
			this.Button_save.Name = "Button_save";
			this.Button_save.Size = new Size(80, 25);
			this.Button_save.Text = "저  장";
			this.Button_save.Click += new EventHandler(this.Button_save_Click);
			this.AcceptButton = this.Button_save;
			this.Appearance.Font = new Font("굴림", 9f);
			this.ClientSize = new Size(308, 142);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.Textbox_office_names);
			this.Controls.Add(this.Textbox_office_owner);
			this.Controls.Add(this.Textbox_office_tel);
			this.Controls.Add(this.Button_save);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.LookAndFeel.SkinName = "VS2010";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "INPUTCONFIG";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "사업장 정보";
			this.ResumeLayout(false);
		}
	}
}
