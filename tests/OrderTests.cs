/*
 * Drives the order entry form INPUTORDER through its private controls and handlers, on a fresh
 * database with a trial main form. Add_line fills the product picker, the quantity and an optional
 * price, then presses add. The tests check the line table's supply and tax amounts, the grid's
 * formatted cells and editing a line with Enter. They also check that saving and moving an order
 * puts a new trade at the end of the main form's daily list. The constructor runs before each
 * test, so every test starts with a rebuilt office.mdb and no licence state.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace selvalin.Tests
{
    public class OrderTests
    {
        public OrderTests()
        {
            Fixture.Fresh_db();
            Fixture.Reset_licence();
        }

        // Adds a line through the entry: the product at that index of the picker, its quantity and price.
        static void Add_line(INPUTORDER order, int product, string unit, string price)
        {
            Fixture.Field<ComboBoxEdit>(order, "Combobox_product").SelectedIndex = product;
            Fixture.Field<TextEdit>(order, "Textbox_unit").Text = unit;
            // A null price leaves the price box as the form set it after the product was picked,
            // so the line takes that price.
            if (price != null)
            {
                Fixture.Field<TextEdit>(order, "Textbox_price").Text = price;
            }
            Fixture.Call(order, "Button_add_Click", null, null);
        }

        [Fact]
        public void An_order_saved_and_moved_becomes_a_trade_in_the_daily_list()
        {
            using (MAIN main = Fixture.Trial_main())
            using (INPUTORDER order = new INPUTORDER(DBCONN_Helper.mdbconn, main, "매출"))
            {
                order.Show();
                TextEdit user = Fixture.Field<TextEdit>(order, "Textbox_user");
                ListBox list = Fixture.Field<ListBox>(order, "Listbox_user");
                // Focusing the box and pumping messages come before the text change. The partial
                // name then fills Listbox_user, and the assertion expects exactly one matching
                // customer.
                user.Focus();
                Application.DoEvents();
                user.Text = "한빛";
                Assert.Equal(new object[] { "한빛상사" }, list.Items.Cast<object>().ToArray());
                list.Focus();
                list.SelectedIndex = 0;
                // Enter on the selected customer is what picks it for the order. Calling the KeyUp
                // handler directly delivers the key without a real keyboard.
                Fixture.Call(order, "Listbox_user_KeyUp", list, new KeyEventArgs(Keys.Enter));
                Add_line(order, 0, "2", null);
                Add_line(order, 2, "3", null);
                Fixture.Call(order, "Button_save_Click", null, null);
                Fixture.Call(order, "Linklabel_move_Click", null, null);
                // The move link ends the form with DialogResult.No, after which the main form's
                // grid is read for the trade.
                Assert.Equal(DialogResult.No, order.DialogResult);

                DataTable daily = (DataTable)Fixture.Field<GridControl>(main, "gridMain").DataSource;
                // The newest trade is taken as the last row of the grid's DataTable.
                DataRow trade = daily.Rows[daily.Rows.Count - 1];
                Assert.Equal("한빛상사", trade["customer"]);
                Assert.Equal("매출", trade["type"]);
                Assert.Equal(58000.0, (double)trade["price"]);
            }
        }

        [Fact]
        public void Tax_of_added_and_included_vat_and_of_a_tax_free_line()
        {
            using (MAIN main = Fixture.Trial_main())
            using (INPUTORDER order = new INPUTORDER(DBCONN_Helper.mdbconn, main, "매입"))
            {
                DataTable lines = Fixture.Field<DataTable>(order, "lines");
                Add_line(order, 0, "1", "12345");
                Add_line(order, 2, "3", "1000");
                // With the default VAT choice, tax is added on top of the price. 10 percent of
                // 12345 is 1234.5 and is stored as 1234, while the tax-free line of 3 × 1000 keeps
                // 3000 with 0 tax.
                Assert.Equal(new object[] { 12345m, 1234m, 3000m, 0m }, new object[] { lines.Rows[0]["supply_price"], lines.Rows[0]["tax_price"], lines.Rows[1]["supply_price"], lines.Rows[1]["tax_price"] });
                // Index 1 makes the price include VAT, and lines already added are recalculated.
                // 12345 / 1.1 = 11222.7 becomes 11223 supply and 12345 − 11223 = 1122 tax, while
                // the tax-free line stays 3000 and 0.
                Fixture.Field<ComboBoxEdit>(order, "Combobox_bamount").SelectedIndex = 1;
                Assert.Equal(new object[] { 11223m, 1122m, 3000m, 0m }, new object[] { lines.Rows[0]["supply_price"], lines.Rows[0]["tax_price"], lines.Rows[1]["supply_price"], lines.Rows[1]["tax_price"] });
            }
        }

        [Fact]
        public void Grid_shows_tax_kind_and_formatted_numbers_and_enter_loads_a_line_for_change()
        {
            using (MAIN main = Fixture.Trial_main())
            using (INPUTORDER order = new INPUTORDER(DBCONN_Helper.mdbconn, main, "매출"))
            {
                order.Show();
                Add_line(order, 0, "1200", "25000");
                Add_line(order, 2, "3", "1000");
                GridControl grid = Fixture.Field<GridControl>(order, "gridMain");
                // 1,200 × 25,000 gives 30,000,000 supply and 10 percent tax of 3,000,000, each
                // shown with thousands separators. The second column holds the tax kind.
                Assert.Equal(new object[] { "복사용지 A4", "과세", "1,200", "25,000", "30,000,000", "3,000,000" }, Row_texts(grid.Rows[0]));
                Assert.Equal("면세", grid.Rows[1].Cells[1].FormattedValue);

                grid.CurrentCell = grid.Rows[1].Cells[0];
                // Enter on the current row loads that line into the entry boxes. The next add then
                // replaces the line instead of appending a third row, as the count of 2 and the
                // quantity 5 show.
                Fixture.Call(order, "gridMain_KeyPress", grid, new KeyPressEventArgs('\r'));
                Assert.Equal("3", Fixture.Field<TextEdit>(order, "Textbox_unit").Text);
                Add_line(order, 2, "5", null);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("5", grid.Rows[1].Cells[2].FormattedValue);
            }
        }

        /// <summary>
        /// Collects each cell's display text in column order, for comparison with the expected
        /// formatted strings.
        /// </summary>
        static object[] Row_texts(DataGridViewRow row)
        {
            object[] texts = new object[row.Cells.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = row.Cells[i].FormattedValue;
            }
            return texts;
        }
    }
}
