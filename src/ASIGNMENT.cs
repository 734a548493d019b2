/*
 * Shows a product registration dialog that collects a 20-character product number in four
 * 5-character boxes and displays a seed built from SYSCHECK.system_s5. It registers the number
 * with a licence server over TCP. Clicking button1 runs server_check, which reads a greeting and
 * sends a length-prefixed message of seed and product number. On a nonzero numeric reply it stores
 * the number through SYSCHECK.regi_insert, and the form closes. Status texts are kept encoded in
 * fields and decoded through SYSCHECK.zion_runner before being shown in l1, and failures are
 * appended to err.log through the exception helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using System.IO;
using System.IO.Ports;

namespace selvalin
{
    public class ASIGNMENT : XtraForm
    {
        /// <summary>
        /// m2, m4, m5 and m6 are only used after passing through sys.zion_runner; m6 is compared
        /// with the server greeting, and the others become status texts in l1.
        /// </summary>
        private string m2;
        private string m4;
        private string m5;
        private string m6;
        /// <summary>
        /// sys supplies system_s5 for the seed, zion_runner for decoding the stored texts, and
        /// regi_insert for saving a successful registration.
        /// </summary>
        private SYSCHECK sys;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private LabelControl label3;
        private LabelControl label2;
        private TextEdit s4;
        private TextEdit s1;
        private TextEdit s3;
        private TextEdit s2;
        private LabelControl label1;
        private SimpleButton button1;
        private GroupBox groupBox2;
        private ListBox Listbox_1;
        private GroupBox groupBox3;
        private ListBox Listbox1;
        private LabelControl l1;
        private System.ComponentModel.Container components = null;
        private GroupBox groupBox4;
        private TextEdit Textbox_seed;
        private LabelControl label5;
        private LabelControl label4;
        private SimpleButton button2;

        public ASIGNMENT()
        {
            // sys must exist before show_seed runs at the end of the constructor, because the seed
            // is read from sys.system_s5.
            this.sys = new SYSCHECK();
            this.InitializeComponent();
            this.style(this);
            this.icon_set("probe.ico");

            this.m2 = "235 145 162 235 163 187 235 146 140 236 166 133 194 190 236 151 178 236 150 164 236 139 145 235 139 152 235 137 156 195 163";
            this.m4 = "236 159 171 236 164 187 236 134 136 235 179 129 236 149 142 194 152 236 163 173 236 135 169 236 164 129 194 150 195 163 195 135";
            this.m5 = "235 145 162 235 163 187 194 180 236 155 145 236 176 179 236 166 169 195 146 74 62";
            this.m6 = "195 155 195 163 195 152 9 195 145";
            string str = "236 162 143 237 144 174 235 176 156 237 153 189 194 190 235 145 137 235 162 161";
            this.button1.Text = this.sys.zion_runner(str);
            Textbox_seed.Text = this.show_seed();
        }

        /// <summary>
        /// Loads the form icon from an embedded resource; a failure is logged through exception and
        /// does not stop construction.
        /// </summary>
        private void icon_set(string icon)
        {
            try
            {
                base.Icon = new Icon(base.GetType(), "icons." + icon + ".ico");
            }
            catch (Exception e)
            {
                this.exception(e.ToString());
            }
        }

        /// <summary>
        /// Walks the whole control tree depth-first, giving each WinForms Button, GroupBox and
        /// Label the system flat style; the recursive call runs for every child whether or not it
        /// matched.
        /// </summary>
        private void style(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                Button button = control as Button;
                GroupBox box = control as GroupBox;
                Label label = control as Label;
                if (button != null)
                {
                    button.FlatStyle = FlatStyle.System;
                }
                else if (box != null)
                {
                    box.FlatStyle = FlatStyle.System;
                }
                else if (label != null)
                {
                    label.FlatStyle = FlatStyle.System;
                }
                this.style(control);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: s1 to s4 each take at most 5 characters forced to upper case, and
        /// Textbox_seed is read-only so the seed can be copied but not edited.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ASIGNMENT));
            this.groupBox1 = new GroupBox();
            this.s4 = new TextEdit();
            this.label4 = new LabelControl();
            this.label3 = new LabelControl();
            this.label2 = new LabelControl();
            this.s1 = new TextEdit();
            this.s3 = new TextEdit();
            this.s2 = new TextEdit();
            this.label1 = new LabelControl();
            this.button1 = new SimpleButton();
            this.groupBox2 = new GroupBox();
            this.Listbox_1 = new ListBox();
            this.groupBox3 = new GroupBox();
            this.Listbox1 = new ListBox();
            this.l1 = new LabelControl();
            this.groupBox4 = new GroupBox();
            this.button2 = new SimpleButton();
            this.label5 = new LabelControl();
            this.Textbox_seed = new TextEdit();
            this.pictureBox1 = new PictureBox();
            this.groupBox1.SuspendLayout();
            this.s4.Properties.BeginInit();
            this.s1.Properties.BeginInit();
            this.s3.Properties.BeginInit();
            this.s2.Properties.BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.Textbox_seed.Properties.BeginInit();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.s4);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.s1);
            this.groupBox1.Controls.Add(this.s3);
            this.groupBox1.Controls.Add(this.s2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(8, 0x1f1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x224, 0x40);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.s4.ImeMode = ImeMode.Alpha;
            this.s4.Location = new Point(0x198, 0x1a);
            this.s4.Name = "s4";
            this.s4.Properties.Appearance.Font = new Font("굴림", 9f);
            this.s4.Properties.Appearance.Options.UseFont = true;
            this.s4.Properties.CharacterCasing = CharacterCasing.Upper;
            this.s4.Properties.MaxLength = 5;
            this.s4.Size = new Size(0x34, 0x12);
            this.s4.TabIndex = 3;
            this.s4.TextChanged += new EventHandler(this.s4_TextChanged);
            this.label4.Appearance.Font = new Font("굴림", 9f);
            this.label4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.label4.Location = new Point(0x52, 30);
            this.label4.Name = "label4";
            this.label4.Size = new Size(80, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "제품번호 입력:";
            this.label3.Appearance.Font = new Font("굴림", 9f);
            this.label3.Location = new Point(0x184, 30);
            this.label3.Name = "label3";
            this.label3.Size = new Size(6, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "-";
            this.label2.Appearance.Font = new Font("굴림", 9f);
            this.label2.Location = new Point(0x134, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(6, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "-";
            this.s1.ImeMode = ImeMode.Alpha;
            this.s1.Location = new Point(0xa8, 0x1a);
            this.s1.Name = "s1";
            this.s1.Properties.Appearance.Font = new Font("굴림", 9f);
            this.s1.Properties.Appearance.Options.UseFont = true;
            this.s1.Properties.CharacterCasing = CharacterCasing.Upper;
            this.s1.Properties.MaxLength = 5;
            this.s1.Size = new Size(0x34, 0x12);
            this.s1.TabIndex = 0;
            this.s1.TextChanged += new EventHandler(this.s1_TextChanged);
            this.s1.KeyDown += new KeyEventHandler(this.s1_KeyDown);
            this.s3.ImeMode = ImeMode.Alpha;
            this.s3.Location = new Point(320, 0x1a);
            this.s3.Name = "s3";
            this.s3.Properties.Appearance.Font = new Font("굴림", 9f);
            this.s3.Properties.Appearance.Options.UseFont = true;
            this.s3.Properties.CharacterCasing = CharacterCasing.Upper;
            this.s3.Properties.MaxLength = 5;
            this.s3.Size = new Size(0x34, 0x12);
            this.s3.TabIndex = 2;
            this.s3.TextChanged += new EventHandler(this.s3_TextChanged);
            this.s2.ImeMode = ImeMode.Alpha;
            this.s2.Location = new Point(0xf8, 0x1a);
            this.s2.Name = "s2";
            this.s2.Properties.Appearance.Font = new Font("굴림", 9f);
            this.s2.Properties.Appearance.Options.UseFont = true;
            this.s2.Properties.CharacterCasing = CharacterCasing.Upper;
            this.s2.Properties.MaxLength = 5;
            this.s2.Size = new Size(0x34, 0x12);
            this.s2.TabIndex = 1;
            this.s2.TextChanged += new EventHandler(this.s2_TextChanged);
            this.label1.Appearance.Font = new Font("굴림", 9f);
            this.label1.Location = new Point(0xe4, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(6, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "-";
            this.button1.Appearance.Font = new Font("굴림", 9f);
            this.button1.Appearance.Options.UseFont = true;
            this.button1.Location = new Point(0x1c8, 570);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x5c, 0x19);
            this.button1.TabIndex = 3;
            this.button1.Text = "제품번호 등록";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.groupBox2.Controls.Add(this.Listbox_1);
            this.groupBox2.Location = new Point(8, 90);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x224, 0xb0);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "[등록전 주의사항]";
            this.Listbox_1.ItemHeight = 12;
            this.Listbox_1.Items.AddRange(new object[] { "1. 본 라이센스는 컴퓨터 1대에 대한 것이므로 다른 컴퓨터에서는 사용하실 수 없습니다.", "", "2. 제품번호는 제품에 대한 권리(고객지원 및 업그레이드)이므로 잘 보관하시기 바랍니다.", "", "3. 제품번호 유출 또는 2대 이상의 컴퓨터에 설치하실 경우 고객님은 그에 따른 불이익을 ", "   당할수도 있습니다.", "", "4. 제품번호에 이상이 있거나 유출 혹은 기타 문의는 이지판매 홈페이지(www.product-site.example)", "   또는 ALTAFEN 고객센터(000-000-0000)로 문의하여 주십시요." });
            this.Listbox_1.Location = new Point(12, 30);
            this.Listbox_1.Name = "Listbox_1";
            this.Listbox_1.Size = new Size(0x210, 0x70);
            this.Listbox_1.TabIndex = 0;
            this.groupBox3.Controls.Add(this.Listbox1);
            this.groupBox3.Location = new Point(8, 0x117);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x224, 0x8d);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "[소프트웨어 최종 사용자 사용권 계약]";
            this.Listbox1.ItemHeight = 12;
            this.Listbox1.Items.AddRange(new object[] { "이 프로그램은 저작권법 및 국제 조약에 의해 보호됩니다.", "이 프로그램은 유통관리 솔루션으로써 KBPLUS에서 제작하여", "ALTAFEN 의 소유로써 이 프로그램의 전부 또는 일부를 무단으로 ", "사용, 복제, 배포하는 행위는 민사 및 형사법에 의해 엄격히 규제되어 ", "있으며, 기소 사유가 됩니다.", "", "설치 및 사용. 귀하는 한 개의 제품 복사본을 워크스테이션, 터미널, ", "또는 기타 장치와 같은 한 대의 컴퓨터(“워크스테이션 컴퓨터”)에 설치,", " 사용, 액세스, 디스플레이, 실행할 수 있습니다. 그러나 어떤 한 대의 ", "워크스테이션 컴퓨터상에서 동시에 2개 이상의 프로세서로 이 제품을 ", "사용할 수 없습니다. ", "", "권리 보유. KBPLUS는 본 사용권 계약에서 귀하에게 명시적으로 ", "부여하지 않은 모든 권리를 보유합니다.", "", "업그레이드. 업그레이드 표시가 있는 제품을 사용하려면, 귀하는", "KBPLUS에 의하여 업그레이드가 가능한 것으로 표시된 제품의 ", "사용권을 먼저 취득해야만 합니다. 업그레이드 후에는, 귀하에게 ", "업그레이드 자격을 제공한 제품을 더 이상 사용할 수 없습니다.", "", "양도. 내부. 귀하는 제품을 다른 워크스테이션 컴퓨터로 옮길 수 ", "있습니다. 옮긴 후에는, 이전 워크스테이션 컴퓨터에서 제품을 완전하게 ", "제거하여야 합니다. 제3자에게 양도. 제품의 최초 사용자는 또 다른 최종", " 사용자에게 한 번 제품을 양도할 수 있습니다. 양도 시, 모든 구성 요소,", " 매체, 인쇄물, 본 사용권 계약, 그리고 해당될 경우 정품 인증서를 모두", " 양도해야 합니다. 위탁 판매와 같은 간접 양도는 허용되지 않습니다. ", "양도 제품을 수령하는 최종 사용자는 양도 이전에 사용권 계약의 모든 ", "조건에 동의해야 합니다. 임대 불가. 귀하는 제품을 임대, 대부, 대여하거나", " 제3자에 상업적 호스팅 서비스를 제공할 수 없습니다. ", "", "해지. KBPLUS는 귀하가 본 사용권 계약 조건을 ", "준수하지 않을 경우 다른 권리의 침해없이 본 사용권 ", "계약을 취소할 수 있습니다. 이 경우, 귀하는 모든 ", "제품 복사본과 그 구성 요소들을 파기하여야 합니다.", "", "책임의 제한. ALTAFEN 또는 그 공급자는 본 제품의 사용 또는 사용불능으로", " 인해 발생할 수 있는 손해에 대해서 책임을 지지 아니합니다. 단, 이러한 책임 ", "제한은 그러한 손해가 KBPLUS의 고의 또는 중과실에 의해 발생한 경우에는", "적용되지 않습니다. ", "", "본 제품은 저작권과 기타 지적 재산권 법률 및 협약의 보호를 받습니다. ", "ALTAFEN 또는 그 공급자들은 제품에 대한 타이틀, 저작권, 기타 지적 재산권을 ", "보유합니다. 본 제품은 판매되는 것이 아니라 그 사용이 허가되는 것입니다." });
            this.Listbox1.Location = new Point(12, 0x15);
            this.Listbox1.Name = "Listbox1";
            this.Listbox1.Size = new Size(0x210, 0x58);
            this.Listbox1.TabIndex = 1;
            this.l1.Location = new Point(4, 0x247);
            this.l1.Name = "l1";
            this.l1.Size = new Size(0, 14);
            this.l1.TabIndex = 6;
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.Textbox_seed);
            this.groupBox4.Location = new Point(8, 0x1b1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0x224, 0x38);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.button2.Appearance.Font = new Font("굴림", 9f);
            this.button2.Appearance.Options.UseFont = true;
            this.button2.Location = new Point(0x134, 0x19);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x98, 0x18);
            this.button2.TabIndex = 11;
            this.button2.Text = "제품번호 받기";
            this.button2.Click += new EventHandler(this.button2_Click_1);
            this.label5.Appearance.Font = new Font("굴림", 9f);
            this.label5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.label5.Location = new Point(0x52, 0x1d);
            this.label5.Name = "label5";
            this.label5.Size = new Size(80, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "사용자 고유키:";
            this.Textbox_seed.ImeMode = ImeMode.Alpha;
            this.Textbox_seed.Location = new Point(0xa8, 0x1a);
            this.Textbox_seed.Name = "Textbox_seed";
            this.Textbox_seed.Properties.Appearance.BackColor = Color.White;
            this.Textbox_seed.Properties.Appearance.Font = new Font("굴림", 9f);
            this.Textbox_seed.Properties.Appearance.Options.UseBackColor = true;
            this.Textbox_seed.Properties.Appearance.Options.UseFont = true;
            this.Textbox_seed.Properties.ReadOnly = true;
            this.Textbox_seed.Size = new Size(0x84, 0x12);
            this.Textbox_seed.TabIndex = 0;
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = (Image) manager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(560, 0x49);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            base.Appearance.Font = new Font("굴림", 9f);
            base.Appearance.Options.UseFont = true;
            base.AutoScaleBaseSize = new Size(6, 14);
            base.ClientSize = new Size(560, 0x261);
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.l1);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.LookAndFeel.SkinName = "VS2010";
            base.LookAndFeel.UseDefaultLookAndFeel = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ASIGNMENT";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "제품 등록";
            this.Paint += new PaintEventHandler(this.ASIGNMENT_Paint);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.s4.Properties.EndInit();
            this.s1.Properties.EndInit();
            this.s3.Properties.EndInit();
            this.s2.Properties.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.Textbox_seed.Properties.EndInit();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Draws a dark line at y=380 and a light one directly below at y=381 to give an etched
        /// separator across the form.
        /// </summary>
        private void ASIGNMENT_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 0, 380, 0x1fc, 380);
            e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 0, 0x17d, 0x1fc, 0x17d);
        }

        /// <summary>
        /// Nothing happens unless all four boxes hold exactly 5 characters; button1 is disabled
        /// during the blocking server call so it cannot be pressed again mid-request.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if ((((this.s1.Text.Length == 5) && (this.s2.Text.Length == 5)) && (this.s3.Text.Length == 5)) && (this.s4.Text.Length == 5))
            {
                this.button1.Enabled = false;
                if (this.server_check())
                {
                    base.Close();
                }
                else
                {
                    this.l1.Text = this.sys.zion_runner(this.m2);
                }
                this.button1.Enabled = true;
            }
        }

        /// <summary>
        /// Each box moves focus to the next once it holds 5 characters, and s4 moves it to button1,
        /// so a number can be typed without tabbing.
        /// </summary>
        private void s1_TextChanged(object sender, EventArgs e)
        {
            if (this.s1.Text.Length == 5)
            {
                this.s2.Focus();
            }
        }

        private void s2_TextChanged(object sender, EventArgs e)
        {
            if (this.s2.Text.Length == 5)
            {
                this.s3.Focus();
            }
        }

        private void s3_TextChanged(object sender, EventArgs e)
        {
            if (this.s3.Text.Length == 5)
            {
                this.s4.Focus();
            }
        }

        private void s4_TextChanged(object sender, EventArgs e)
        {
            if (this.s4.Text.Length == 5)
            {
                this.button1.Focus();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string str = this.sys.system_s5;
            char[] chArray = new char[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                chArray[i] = this.aaa(str[i]);
            }
        }

        /// <summary>
        /// Copies the seed to the clipboard so it can be pasted on the product site, which is then
        /// opened through explorer.exe.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(this.Textbox_seed.Text);
            Process.Start("explorer.exe", "http://www.product-site.example");
        }

        /// <summary>
        /// On Ctrl+V with a 20-character clipboard string, splits it into four 5-character parts:
        /// indices 0-4 go to s1, 5-9 to s2, 10-14 to s3 and 15-19 to s4. Other clipboard text is
        /// not split here.
        /// </summary>
        private void s1_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.Control && (e.KeyCode == Keys.V)) && ((Clipboard.GetDataObject().GetData("System.String") != null) && (Clipboard.GetDataObject().GetData("System.String").ToString().Length == 20))))
            {
                this.s1.Text = Clipboard.GetDataObject().GetData("System.String").ToString().Substring(0, 5);
                this.s2.Text = Clipboard.GetDataObject().GetData("System.String").ToString().Substring(5, 5);
                this.s3.Text = Clipboard.GetDataObject().GetData("System.String").ToString().Substring(10, 5);
                this.s4.Text = Clipboard.GetDataObject().GetData("System.String").ToString().Substring(15, 5);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("203.0.113.10"), 0xffe6);
            s.Connect(remoteEP);
            byte[] bytes = Encoding.UTF8.GetBytes(this.sys.zion_runner2("1234567890123456789001234567890123456789").ToCharArray());
            s.Send(bytes, 0, bytes.Length, SocketFlags.None);
        }

        /// <summary>
        /// Returns true only after the server accepts the number and it has been stored; every
        /// other path returns false, and button1_Click then shows the m2 text.
        /// </summary>
        private bool server_check()
        {
            // The product number is the four boxes joined, 20 characters once button1_Click's
            // length check has passed.
            string str = ((this.s1.Text + this.s2.Text) + this.s3.Text) + this.s4.Text;
            try
            {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    try
                    {
                        try
                        {
                            this.l1.Text = this.sys.zion_runner(this.m4);
                            // The server address comes from the licence_server app setting; a
                            // failed connect returns false at once.
                            socket.Connect(new IPEndPoint(IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["licence_server"]), 0xffe6));
                        }
                        catch
                        {
                            bool flag = false;
                            return flag;
                        }
                        // The greeting is read in a single Receive of up to 12 bytes, and
                        // characters 4 to 8 must equal the decoded m6. A reply shorter than 9
                        // characters makes Substring throw, which lands in the catch below.
                        byte[] buffer = new byte[12];
                        int size = socket.Receive(buffer, 12, SocketFlags.None);
                        char[] chars = Encoding.UTF8.GetChars(buffer, 0, size);
                        if (new string(chars).Substring(4, 5) == this.sys.zion_runner(this.m6))
                        {
                            this.l1.Text = this.sys.zion_runner(this.m5);
                            // The message is a 4-character header, then the seed, then the product
                            // number. Its first character is then overwritten with the total
                            // length, e.g. 4 + 20 + 20 = 44.
                            char[] chArray3 = ((new string(new char[] { '\0', '\0', '\x0001', '\0' }) + this.show_seed()) + str).ToCharArray();
                            chArray3[0] = (char) chArray3.Length;
                            byte[] bytes = Encoding.UTF8.GetBytes(chArray3);
                            socket.Send(bytes, 0, bytes.Length, SocketFlags.None);
                            buffer = new byte[20];
                            // The reply is read in a single Receive of up to 20 bytes; unfilled
                            // bytes stay zero and are dropped by the digit filter below.
                            size = socket.Receive(buffer, 20, SocketFlags.None);
                            socket.Shutdown(SocketShutdown.Both);
                            socket.Close();
                            string str3 = "";
                            char[] chArray = Encoding.UTF8.GetChars(buffer);
                            for (int i = 0; i < chArray.Length; i++)
                            {
                                if (char.IsNumber(chArray[i]))
                                {
                                    str3 = str3 + chArray[i].ToString();
                                }
                            }
                            // Only digits from the reply are kept, e.g. "OK1234" gives "1234". An
                            // empty or "0" result counts as rejection; any other value is stored
                            // with the product number.
                            if ((str3 == "") || (str3 == "0"))
                            {
                                this.l1.Text = "";
                            }
                            else
                            {
                                this.sys.regi_insert(new string[] { str, str3 });
                                return true;
                            }
                            this.button1.Enabled = true;
                        }
                        return false;
                    }
                    catch
                    {
                        // Any failure after connecting, including a short greeting, shows the m2
                        // text, re-enables button1 and returns false.
                        this.l1.Text = this.sys.zion_runner(this.m2);
                        this.button1.Enabled = true;
                        socket.Close();
                    }
                    return false;
                }
            }
            catch (Exception exception)
            {
                // Errors outside the inner handler, such as creating the socket, are logged to
                // err.log and reported as failure.
                this.exception(exception.ToString());
            }
            return false;
        }

        /// <summary>
        /// Shifts a character code: digits go up by 0x11, so '0' (48) becomes 'A' (65); anything
        /// else goes up by 0x37, so 'A' (65) becomes 'x' (120).
        /// </summary>
        private char aaa(char aa)
        {
            int num = Convert.ToInt32(aa);
            num += char.IsNumber(aa) ? 0x11 : 0x37;
            return (char)num;
        }

        /// <summary>
        /// Builds the seed from sys.system_s5, whose first character must be a digit. If that digit
        /// is even it takes the characters at odd indices; otherwise it takes those at even
        /// indices, starting with the digit itself. For "2ABCD" this gives "AC", and for "3ABCD" it
        /// gives "3BD". Positions of the 20-character array left unfilled stay '\0'.
        /// </summary>
        private string show_seed()
        {
            int num = 0;
            char[] chArray = new char[0x14];
            if ((Convert.ToInt32(this.sys.system_s5.Substring(0, 1)) % 2) == 0)
            {
                for (int i = 1; i < this.sys.system_s5.Length; i += 2)
                {
                    chArray[num] = this.sys.system_s5[i];
                    num++;
                }
                return new string(chArray);
            }
            for (int j = 0; j < this.sys.system_s5.Length; j += 2)
            {
                chArray[num] = this.sys.system_s5[j];
                num++;
            }
            return new string(chArray);
        }

        /// <summary>
        /// Appends a timestamped entry to err.log, an XML DataSet in the startup folder, creating
        /// the log table and list column when absent. The whole file is read and rewritten on each
        /// call, and any error is swallowed so logging never throws.
        /// </summary>
        private void exception(string ee)
        {
            try
            {
                DataSet set = new DataSet();
                if (new FileInfo(Application.StartupPath + @"\err.log").Exists)
                {
                    set.ReadXml(Application.StartupPath + @"\err.log");
                }
                if (!set.Tables.Contains("log"))
                {
                    set.Tables.Add("log");
                }
                if (!set.Tables["log"].Columns.Contains("list"))
                {
                    set.Tables["log"].Columns.Add("list");
                }
                DataRow row = set.Tables["log"].NewRow();
                row["list"] = DateTime.Now.ToString() + "\n" + ee;
                set.Tables["log"].Rows.Add(row);
                set.WriteXml(Application.StartupPath + @"\err.log");
            }
            catch
            {
            }
        }
    }
}
