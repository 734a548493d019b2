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
        private void Listbox_user_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Listbox_user.SelectedItem != null)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    user_num = quick_num[Listbox_user.SelectedIndex].ToString();
                    Textbox_user.Text = Listbox_user.SelectedItem.ToString();
                    Listbox_user.Visible = false;
                    Combobox_bamount.Focus();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up on the first entry returns focus to the search box so typing can
                    // continue.
                    if (Listbox_user.SelectedItem == Listbox_user.Items[0])
                    {
                        Textbox_user.Focus();
                        Textbox_user.SelectAll();
                    }
                }
            }
            else
            {
                Listbox_user.Visible = false;
            }
        }

        private void Listbox_user_Leave(object sender, System.EventArgs e)
        {
            // The list stays open while focus is in the search box that feeds it.
            if (Textbox_user.Focused == false)
            {
                Listbox_user.Visible = false;
            }
        }
        private void Linklabel_print_Click(object sender, System.EventArgs e)
        {
            // print false and true choose the two print modes handled by print_setting.
            print = false;
            print_setting();
        }

        private void Linklabel_move_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An order counts as saved only when form_exit is true and keyindex is not -1;
                // otherwise the user is asked to save first.
                if (form_exit == false || keyindex == -1)
                {
                    if (MessageBox.Show("전표 작성으로 자료를 옮기기 위해서는 저장 하셔야 합니다.\n저장 하시곘습니까?", "정보", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Saving is the only route to voucher writing for an unsaved order; the
                        // save handler reports success by setting DialogResult to OK, so the move
                        // goes ahead only when that happened.
                        Button_save_Click(sender, e);
                        if (base.DialogResult == DialogResult.OK)
                        {
                            form_exit = true;
                            Main.update_trade(Dbconn.keyindex, type, false);
                            // No is set after the OK from saving so the caller can tell a hand-off
                            // to voucher writing apart from a plain save.
                            base.DialogResult = DialogResult.No;
                            base.Close();
                        }
                    }
                }
                else
                {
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
            // On forms narrower than the 280-pixel panel it is pinned 10 pixels from the left;
            // otherwise it is centred, e.g. width 680 gives x = 200.
            if (base.Size.Width < 280)
                Panel_wait.Location = new Point(10, Panel_wait.Location.Y);
            else
                Panel_wait.Location = new Point((base.Size.Width - 280) / 2, Panel_wait.Location.Y);
            Panel_wait.Show();
            // Refresh paints the panel at once, since the work that follows may block the message
            // loop.
            Panel_wait.Refresh();
            Main.running = true;
        }

        private void Panel_wait_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics drawGraphics = e.Graphics;
            System.Drawing.Brush drawBrush = new SolidBrush(System.Drawing.Color.Black);
            drawGraphics.DrawString("처리중입니다.", base.Font, drawBrush, 80, 10);
            drawGraphics.DrawString("잠시만 기다려 주십시요...", base.Font, drawBrush, 50, 28);
        }

        private void gridMain_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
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
                    // sub_type is stored as a number and shown as text through Convert_type2; a
                    // value that is not an integer throws and is swallowed below, leaving the raw
                    // text.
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
