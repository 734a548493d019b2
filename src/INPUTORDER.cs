/*
 * Runs an order-entry dialog: the user picks a customer by typing part of a name and choosing from
 * a search list, builds order lines from the product catalogue with a quantity and unit price,
 * then saves, prints or passes the saved order on to trade entry. The order lines live in an
 * in-memory DataTable bound to the grid. calc_line recomputes a line's supply and tax amounts
 * whenever that line is added or edited, and every line when the VAT mode changes. Saving goes
 * through Dbconn.Db_save_order and stores the returned key both on the form and on Dbconn, and the
 * move link reads the copy on Dbconn. Save and print show Panel_wait and keep Main.running true
 * until they finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace selvalin
{
	public partial class INPUTORDER : DevExpress.XtraEditors.XtraForm
	{
        private DBCONN Dbconn;
        private MAIN Main;
        private string type;
        /// <summary>
        /// Number of the chosen customer, or empty when none is chosen; save refuses to run while
        /// it is empty, and any typing in the customer box empties it again.
        /// </summary>
        private string user_num = "";
        /// <summary>
        /// Customer numbers kept in the same order as Listbox_user items, so a list index picks its
        /// number here.
        /// </summary>
        private System.Collections.ArrayList quick_num = new System.Collections.ArrayList();
        /// <summary>
        /// Catalogue rows in the same order as Combobox_product items, so combo index i always
        /// means products.Rows[i].
        /// </summary>
        private System.Data.DataTable products;
        private System.Data.DataTable lines;
        /// <summary>
        /// Grid row being edited, or null when the add button appends a new row.
        /// </summary>
        private System.Data.DataRow fix_row;
        /// <summary>
        /// Stays -1 until a save succeeds; afterwards it holds the key that Db_save_order returned.
        /// </summary>
        public int keyindex = -1;
        /// <summary>
        /// Set true once the order has been saved; the move link uses it to skip asking for another
        /// save.
        /// </summary>
        private bool form_exit;
        /// <summary>
        /// Chosen by the two print links just before print_setting runs: false previews, true
        /// prints directly.
        /// </summary>
        private bool print;

        private LabelControl label1;
        private LabelControl label2;
        private LabelControl label3;
        private TextEdit Textbox_user;
        private ListBox Listbox_user;
        private ComboBoxEdit Combobox_bamount;
        private ComboBoxEdit Combobox_product;
        private TextEdit Textbox_unit;
        private TextEdit Textbox_price;
        private SimpleButton Button_add;
        private DevExpress.XtraGrid.GridControl gridMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gviewMain;
        private ContextMenuStrip conMenuGrid;
        private ToolStripMenuItem Item_product_fix;
        private SimpleButton Button_save;
        private LinkLabel Linklabel_print;
        private LinkLabel Linklabel_print2;
        private LinkLabel Linklabel_move;
        private Panel Panel_wait;

        public INPUTORDER(DBCONN Dbconn, MAIN Main, string type)
        {
            this.Dbconn = Dbconn;
            this.Main = Main;
            this.type = type;
            InitializeComponent();
            Text = type + " 주문서";
            Combobox_bamount.Properties.Items.Add("부가세 별도");
            Combobox_bamount.Properties.Items.Add("부가세 포함");
            // This fires Combobox_bamount_SelectedIndexChanged before lines exists, which is why
            // that handler checks lines for null.
            Combobox_bamount.SelectedIndex = 0;
            products = Dbconn.Db_load_product();
            foreach (System.Data.DataRow product in products.Rows)
            {
                Combobox_product.Properties.Items.Add(product["name"].ToString());
            }
            // Column types must match the casts in calc_line, print_page and
            // Item_product_fix_Click, which unbox product and sub_type as int and the amounts as
            // decimal.
            lines = new System.Data.DataTable("lines");
            lines.Columns.Add("product", typeof(int));
            lines.Columns.Add("name");
            lines.Columns.Add("sub_type", typeof(int));
            lines.Columns.Add("unit", typeof(decimal));
            lines.Columns.Add("stock_price", typeof(decimal));
            lines.Columns.Add("supply_price", typeof(decimal));
            lines.Columns.Add("tax_price", typeof(decimal));
            gridMain.DataSource = lines;
        }

        private void Textbox_user_TextChanged(object sender, System.EventArgs e)
        {
            // Text set by code, for example when a customer is picked from the list, arrives while
            // the textbox is not focused, so user_num and the list survive that update.
            if (Textbox_user.Focused == false)
            {
                return;
            }
            user_num = "";
            Listbox_user.Items.Clear();
            quick_num.Clear();
            if (Textbox_user.Text.Trim() != "")
            {
                foreach (System.Data.DataRow customer in Dbconn.Db_load_customer(Textbox_user.Text.Trim()).Rows)
                {
                    Listbox_user.Items.Add(customer["name"].ToString());
                    quick_num.Add(customer["num"]);
                }
            }
            // An empty or blank search leaves the list empty, and the list then hides.
            Listbox_user.Visible = Listbox_user.Items.Count > 0;
        }

        private void Textbox_user_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && Listbox_user.Visible)
            {
                Listbox_user.Focus();
                // Selecting index 0 lets the user press Enter straight away to take the first
                // match.
                Listbox_user.SelectedIndex = 0;
            }
        }

        private void Combobox_product_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Combobox_product.SelectedIndex >= 0)
            {
                // Fills in the catalogue price as a default; the user may overwrite it before
                // adding.
                Textbox_price.Text = products.Rows[Combobox_product.SelectedIndex]["price"].ToString();
            }
        }

        /// 금액 = 수량 x 단가. 부가세 별도: 세액 = 금액 / 10, 부가세 포함: 세액 = 금액 / 11 (원 미만 버림), 면세: 세액 0.
        private void calc_line(System.Data.DataRow line)
        {
            // Example: unit 3 at stock_price 1000 gives amount 3000. With VAT separate, tax is 300
            // and supply stays 3000. With VAT included, tax is Truncate(3000 / 11) = 272 and
            // supply is 3000 - 272 = 2728, so supply plus tax still equals 3000.
            decimal amount = (decimal)line["unit"] * (decimal)line["stock_price"];
            decimal tax = 0;
            // Only sub_type 0 is taxed; every other value keeps tax at zero.
            if ((int)line["sub_type"] == 0)
            {
                tax = decimal.Truncate(amount / (Combobox_bamount.SelectedIndex == 1 ? 11 : 10));
            }
            line["tax_price"] = tax;
            line["supply_price"] = Combobox_bamount.SelectedIndex == 1 ? amount - tax : amount;
        }

        private void Combobox_bamount_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lines != null)
            {
                foreach (System.Data.DataRow line in lines.Rows)
                {
                    calc_line(line);
                }
            }
        }

        private void Button_add_Click(object sender, System.EventArgs e)
        {
            decimal unit;
            decimal price;
            // The product must be chosen and both boxes must parse as decimals; otherwise nothing
            // changes.
            if (Combobox_product.SelectedIndex < 0 || !decimal.TryParse(Textbox_unit.Text, out unit) || !decimal.TryParse(Textbox_price.Text, out price))
            {
                MessageBox.Show("상품, 수량과 단가를 입력하여 주십시요.");
                return;
            }
            System.Data.DataRow product = products.Rows[Combobox_product.SelectedIndex];
            // When editing, the existing grid row is overwritten in place. It is already in the
            // table, so it must not be added a second time.
            System.Data.DataRow line = fix_row ?? lines.NewRow();
            line["product"] = Convert.ToInt32(product["num"]);
            line["name"] = product["name"].ToString();
            line["sub_type"] = Convert.ToInt32(product["sub_type"]);
            line["unit"] = unit;
            line["stock_price"] = price;
            calc_line(line);
            if (fix_row == null)
            {
                lines.Rows.Add(line);
            }
            // Clearing fix_row and restoring the button caption returns the form to add mode for
            // the next line.
            fix_row = null;
            Button_add.Text = "추  가";
            Textbox_unit.Text = "";
            Combobox_product.Focus();
        }

        /// 고른 줄을 입력란으로 불러와 고치게 한다.
        private void Item_product_fix_Click(object sender, System.EventArgs e)
        {
            // Null when the grid has no focused row, in which case the form stays in add mode.
            fix_row = gviewMain.GetFocusedDataRow();
            if (fix_row == null)
            {
                return;
            }
            foreach (System.Data.DataRow product in products.Rows)
            {
                if (Convert.ToInt32(product["num"]) == (int)fix_row["product"])
                {
                    // Changing the index fires Combobox_product_SelectedIndexChanged, which
                    // overwrites the price box with the catalogue price. The stored price is
                    // therefore put back afterwards, and this order of steps must be kept.
                    Combobox_product.SelectedIndex = products.Rows.IndexOf(product);
                }
            }
            // If no catalogue row matches, the combo keeps its previous selection, and applying
            // the edit would store that product instead.
            Textbox_unit.Text = fix_row["unit"].ToString();
            Textbox_price.Text = fix_row["stock_price"].ToString();
            Button_add.Text = "적  용";
            Textbox_unit.Focus();
        }

        private void Button_save_Click(object sender, System.EventArgs e)
        {
            // The customer must be picked from the search list, because typed text alone leaves
            // user_num empty.
            if (user_num == "")
            {
                MessageBox.Show("거래처를 선택하여 주십시요.");
                return;
            }
            if (lines.Rows.Count == 0)
            {
                MessageBox.Show("상품을 입력하여 주십시요.");
                return;
            }
            show_wait();
            try
            {
                // The VAT mode is saved as the combo index, 0 for separate and 1 for included, and
                // the line amounts are already computed in that same mode.
                keyindex = Dbconn.Db_save_order(type, user_num, Combobox_bamount.SelectedIndex, lines);
                // Linklabel_move_Click reads the key from Dbconn rather than from this form.
                Dbconn.keyindex = keyindex;
                form_exit = true;
                // Setting DialogResult ends a modal showing of the form once this handler returns;
                // Linklabel_move_Click also checks it to learn whether the save worked.
                base.DialogResult = DialogResult.OK;
            }
            catch (System.Exception err)
            {
                // On failure the error goes to Dbconn.exception, DialogResult is left unchanged
                // and the form stays open for another try.
                Dbconn.exception(err.ToString());
            }
            // Runs on both success and failure so the wait panel and Main.running never stay set.
            Panel_wait.Hide();
            Main.running = false;
        }

        private string Convert_type2(int sub_type)
        {
            return sub_type == 1 ? "면세" : "과세";
        }

        /// 수량(unit)과 단가(price)를 setting.xml 의 소수점 자리수로 보인다.
        private string com(string value, bool comma, string kind)
        {
            // Any kind other than "unit" uses the price precision.
            int point = kind == "unit" ? Dbconn.unit_point : Dbconn.price_point;
            // Example: with point 2, "1234.5" becomes "1,234.50" when comma is true and "1234.50"
            // when it is false; separators follow the current culture.
            return Convert.ToDecimal(value).ToString((comma ? "N" : "F") + point);
        }

        private string com_clong(string value, bool comma)
        {
            // Amounts are rounded to whole numbers before formatting, so 2728 prints as "2,728".
            return Convert.ToInt64(Convert.ToDecimal(value)).ToString(comma ? "#,##0" : "0");
        }

        /// print 이 false 이면 미리보기, true 이면 기본 프린터로 바로 인쇄한다.
        private void print_setting()
        {
            show_wait();
            try
            {
                using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
                {
                    document.DocumentName = Text;
                    document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(print_page);
                    if (print)
                    {
                        document.Print();
                    }
                    else
                    {
                        using (PrintPreviewDialog preview = new PrintPreviewDialog())
                        {
                            preview.Document = document;
                            // The wait panel is hidden before the preview opens, because
                            // ShowDialog blocks until the preview closes.
                            Panel_wait.Hide();
                            preview.ShowDialog(this);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                Dbconn.exception(err.ToString());
                MessageBox.Show(err.Message);
            }
            // Reached after printing, after the preview closes or after an error, so the wait
            // state is always cleared.
            Panel_wait.Hide();
            Main.running = false;
        }

        private void print_page(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Font font = new Font("굴림", 9f);
            Brush brush = Brushes.Black;
            float y = 60;
            e.Graphics.DrawString(Dbconn.office_title, new Font("굴림", 14f, FontStyle.Bold), brush, 40, y);
            e.Graphics.DrawString(Text, new Font("굴림", 12f), brush, 40, y += 30);
            e.Graphics.DrawString("거래처 : " + Textbox_user.Text, font, brush, 40, y += 30);
            e.Graphics.DrawString("일  자 : " + System.DateTime.Now.ToString("yyyy-MM-dd"), font, brush, 40, y += 18);
            e.Graphics.DrawString("상품명", font, brush, 40, y += 30);
            e.Graphics.DrawString("구분", font, brush, 200, y);
            e.Graphics.DrawString("수량", font, brush, 250, y);
            e.Graphics.DrawString("단가", font, brush, 310, y);
            e.Graphics.DrawString("공급가액", font, brush, 390, y);
            e.Graphics.DrawString("세액", font, brush, 470, y);
            decimal supply = 0;
            decimal tax = 0;
            // The grand totals are summed from the stored line amounts, not from the rounded text
            // printed for each line.
            foreach (System.Data.DataRow line in lines.Rows)
            {
                e.Graphics.DrawString(line["name"].ToString(), font, brush, 40, y += 18);
                e.Graphics.DrawString(Convert_type2((int)line["sub_type"]), font, brush, 200, y);
                e.Graphics.DrawString(com(line["unit"].ToString(), true, "unit"), font, brush, 250, y);
                e.Graphics.DrawString(com(line["stock_price"].ToString(), true, "price"), font, brush, 310, y);
                e.Graphics.DrawString(com_clong(line["supply_price"].ToString(), true), font, brush, 390, y);
                e.Graphics.DrawString(com_clong(line["tax_price"].ToString(), true), font, brush, 470, y);
                supply += (decimal)line["supply_price"];
                tax += (decimal)line["tax_price"];
            }
            e.Graphics.DrawString("공급가액 " + com_clong(supply.ToString(), true) + "   세액 " + com_clong(tax.ToString(), true) + "   합계 " + com_clong((supply + tax).ToString(), true), font, brush, 40, y += 30);
        }

        /// <summary>
        /// Builds the controls and wires their events; the handlers above depend on this wiring,
        /// including the bamount handler that the constructor triggers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new LabelControl();
            this.label2 = new LabelControl();
            this.label3 = new LabelControl();
            this.Textbox_user = new TextEdit();
            this.Listbox_user = new ListBox();
            this.Combobox_bamount = new ComboBoxEdit();
            this.Combobox_product = new ComboBoxEdit();
            this.Textbox_unit = new TextEdit();
            this.Textbox_price = new TextEdit();
            this.Button_add = new SimpleButton();
            this.gridMain = new DevExpress.XtraGrid.GridControl();
            this.gviewMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.conMenuGrid = new ContextMenuStrip(this.components);
            this.Item_product_fix = new ToolStripMenuItem();
            this.Button_save = new SimpleButton();
            this.Linklabel_print = new LinkLabel();
            this.Linklabel_print2 = new LinkLabel();
            this.Linklabel_move = new LinkLabel();
            this.Panel_wait = new Panel();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "거래처 :";
            this.Textbox_user.Location = new Point(70, 12);
            this.Textbox_user.Size = new Size(200, 20);
            this.Textbox_user.TextChanged += new System.EventHandler(this.Textbox_user_TextChanged);
            this.Textbox_user.KeyDown += new KeyEventHandler(this.Textbox_user_KeyDown);
            this.Listbox_user.ItemHeight = 12;
            this.Listbox_user.Location = new Point(70, 33);
            this.Listbox_user.Size = new Size(200, 100);
            this.Listbox_user.Visible = false;
            this.Listbox_user.KeyUp += new KeyEventHandler(this.Listbox_user_KeyUp);
            this.Listbox_user.Leave += new System.EventHandler(this.Listbox_user_Leave);
            this.Combobox_bamount.Location = new Point(290, 12);
            this.Combobox_bamount.Size = new Size(110, 20);
            this.Combobox_bamount.SelectedIndexChanged += new System.EventHandler(this.Combobox_bamount_SelectedIndexChanged);
            this.label2.Location = new Point(12, 47);
            this.label2.Text = "상품 :";
            this.Combobox_product.Location = new Point(70, 44);
            this.Combobox_product.Size = new Size(200, 20);
            this.Combobox_product.SelectedIndexChanged += new System.EventHandler(this.Combobox_product_SelectedIndexChanged);
            this.label3.Location = new Point(290, 47);
            this.label3.Text = "수량 / 단가 :";
            this.Textbox_unit.Location = new Point(370, 44);
            this.Textbox_unit.Size = new Size(70, 20);
            this.Textbox_price.Location = new Point(446, 44);
            this.Textbox_price.Size = new Size(90, 20);
            this.Button_add.Location = new Point(546, 42);
            this.Button_add.Size = new Size(70, 23);
            this.Button_add.Text = "추  가";
            this.Button_add.Click += new System.EventHandler(this.Button_add_Click);
            this.gviewMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "상품명", FieldName = "name", Width = 160 },
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "구분", FieldName = "sub_type", Width = 50 },
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "수량", FieldName = "unit", Width = 70 },
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "단가", FieldName = "stock_price", Width = 90 },
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "공급가액", FieldName = "supply_price", Width = 100 },
                new DevExpress.XtraGrid.Columns.GridColumn { Caption = "세액", FieldName = "tax_price", Width = 90 } });
            this.gviewMain.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gviewMain_CustomColumnDisplayText);
            this.gridMain.ContextMenuStrip = this.conMenuGrid;
            this.gridMain.Location = new Point(12, 76);
            this.gridMain.MainView = this.gviewMain;
            this.gridMain.Size = new Size(604, 240);
            this.gridMain.KeyPress += new KeyPressEventHandler(this.gridMain_KeyPress);
            this.conMenuGrid.Items.Add(this.Item_product_fix);
            this.Item_product_fix.Text = "수정";
            this.Item_product_fix.Click += new System.EventHandler(this.Item_product_fix_Click);
            this.Linklabel_print.Location = new Point(12, 330);
            this.Linklabel_print.Size = new Size(90, 16);
            this.Linklabel_print.Text = "인쇄 미리보기";
            this.Linklabel_print.Click += new System.EventHandler(this.Linklabel_print_Click);
            this.Linklabel_print2.Location = new Point(110, 330);
            this.Linklabel_print2.Size = new Size(70, 16);
            this.Linklabel_print2.Text = "바로 인쇄";
            this.Linklabel_print2.Click += new System.EventHandler(this.Linklabel_print2_Click);
            this.Linklabel_move.Location = new Point(190, 330);
            this.Linklabel_move.Size = new Size(90, 16);
            this.Linklabel_move.Text = "전표 작성으로";
            this.Linklabel_move.Click += new System.EventHandler(this.Linklabel_move_Click);
            this.Button_save.Location = new Point(536, 326);
            this.Button_save.Size = new Size(80, 25);
            this.Button_save.Text = "저  장";
            this.Button_save.Click += new System.EventHandler(this.Button_save_Click);
            this.Panel_wait.BackColor = Color.White;
            this.Panel_wait.BorderStyle = BorderStyle.FixedSingle;
            this.Panel_wait.Location = new Point(170, 150);
            this.Panel_wait.Size = new Size(280, 50);
            this.Panel_wait.Visible = false;
            this.Panel_wait.Paint += new PaintEventHandler(this.Panel_wait_Paint);
            this.Appearance.Font = new Font("굴림", 9f);
            this.ClientSize = new Size(628, 362);
            this.Controls.Add(this.Panel_wait);
            this.Controls.Add(this.Listbox_user);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Textbox_user);
            this.Controls.Add(this.Combobox_bamount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Combobox_product);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Textbox_unit);
            this.Controls.Add(this.Textbox_price);
            this.Controls.Add(this.Button_add);
            this.Controls.Add(this.gridMain);
            this.Controls.Add(this.Linklabel_print);
            this.Controls.Add(this.Linklabel_print2);
            this.Controls.Add(this.Linklabel_move);
            this.Controls.Add(this.Button_save);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "VS2010";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTORDER";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Owns conMenuGrid, which is created with this container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private void Listbox_user_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_user.SelectedItem != null)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // quick_num is filled in step with the list items, so the selected index finds
                    // the matching customer number.
                    user_num = quick_num[Listbox_user.SelectedIndex].ToString();
                    // Listbox_user has focus at this point, so Textbox_user_TextChanged returns
                    // early and keeps the user_num just set.
                    Textbox_user.Text = Listbox_user.SelectedItem.ToString();
                    Listbox_user.Visible = false;
                    Combobox_bamount.Focus();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up on the first entry hands focus back to the textbox with its text selected
                    // for retyping.
                    if (Listbox_user.SelectedItem == Listbox_user.Items[0])
                    {
                        Textbox_user.Focus();
                        Textbox_user.SelectAll();
                    }
                }
            }
            else
            {
                // When nothing is selected, the list is simply closed.
                Listbox_user.Visible = false;
            }
        }

        private void Listbox_user_Leave(object sender, System.EventArgs e)
        {
            // Moving from the list back to the textbox keeps the list open; leaving for any other
            // control hides it.
            if (Textbox_user.Focused == false)
            {
                Listbox_user.Visible = false;
            }
        }
        private void Linklabel_print_Click(object sender, System.EventArgs e)
        {
            print = false;
            print_setting();
        }

        private void Linklabel_move_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both an unsaved form and a form without a key from the database require saving
                // first.
                if (form_exit == false || keyindex == -1)
                {
                    if (MessageBox.Show("전표 작성으로 자료를 옮기기 위해서는 저장 하셔야 합니다.\n저장 하시곘습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        Button_save_Click(sender, e);
                        // DialogResult is OK only when Button_save_Click succeeded; after a failed
                        // save, nothing further happens.
                        if (base.DialogResult == DialogResult.OK)
                        {
                            form_exit = true;
                            Main.update_trade(Dbconn.keyindex, type, false);
                            // The form ends with No, replacing the OK that saving set, once the
                            // trade view has been updated with the saved key.
                            base.DialogResult = DialogResult.No;
                            base.Close();
                        }
                    }
                }
                else
                {
                    // The order is already saved, so it is passed on to trade entry without
                    // asking.
                    form_exit = true;
                    Main.update_trade(Dbconn.keyindex, type, false);
                    base.DialogResult = DialogResult.No;
                    base.Close();
                }
            }
            catch (System.Exception err)
            {
                Dbconn.exception(err.ToString());
            }
        }

        private void Linklabel_print2_Click(object sender, System.EventArgs e)
        {
            print = true;
            print_setting();
        }

        private void show_wait()
        {
            // On forms narrower than the panel it is pinned 10 pixels from the left; otherwise it
            // is centred, e.g. width 680 gives x = 200 for the 280-pixel panel.
            if (base.Size.Width < Panel_wait.Width)
                Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
            else
                Panel_wait.Location = new Point((base.Size.Width - Panel_wait.Width) / 2, Panel_wait.Location.Y);
            Panel_wait.Show();
            // Refresh paints the panel at once, because the save or print that follows runs on the
            // UI thread and would otherwise hold back the paint.
            Panel_wait.Refresh();
            // Main.running stays true until the caller clears it after the work is done.
            Main.running = true;
        }

        private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Brush drawBrush = new SolidBrush(System.Drawing.Color.Black);
            // The text offsets are fixed for the 280 by 50 pixel panel.
            e.Graphics.DrawString("처리중입니다.", base.Font, drawBrush, 80, 10);
            e.Graphics.DrawString("잠시만 기다려 주십시요...", base.Font, drawBrush, 50, 28);
            drawBrush.Dispose();
        }

        private void gridMain_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter on the grid opens the focused row for editing, the same as the context menu
            // item.
            if (e.KeyChar == '\r')
            {
                Item_product_fix_Click(sender, e);
            }
        }

        private void gviewMain_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "sub_type")
                {
                    // Shows the tax class name in place of the stored number.
                    e.DisplayText = Convert_type2(Convert.ToInt32(e.Value.ToString()));
                }
                switch(e.Column.FieldName)
                {
                    case "unit":
                        e.DisplayText = com(e.Value.ToString(), true, "unit");
                        break;
                    case "stock_price":
                        e.DisplayText = com(e.Value.ToString(), true, "price");
                        break;
                    case "supply_price":
                        e.DisplayText = com_clong(e.Value.ToString(), true);
                        break;
                    case "tax_price":
                        e.DisplayText = com_clong(e.Value.ToString(), true);
                        break;
                }
            }catch{}
        }
	}
}
