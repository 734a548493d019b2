// Stand-in for the DevExpress WinForms suite, which no package registry here serves: plain
// Windows Forms controls under the names the program uses, with only the members it calls.
// Types the program only declares are empty classes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
        /// <summary>
        /// The skin name is only stored in this stub, so no skin is drawn, unlike DevExpress, which
        /// paints the controls with the named skin.
        /// </summary>
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// This does nothing in the stub; in DevExpress it turns on skinned drawing of form title
        /// bars and borders.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum WordWrap { Default, NoWrap, Wrap }
    public class ImageCollection { }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class TextOptions
    {
        private readonly Control owner;
        internal TextOptions(Control owner) { this.owner = owner; }
        /// <summary>
        /// WordWrap is stored but never applied in this stub, unlike DevExpress, where Wrap lets
        /// text break over several lines.
        /// </summary>
        public WordWrap WordWrap { get; set; }
        public HorzAlignment HAlignment
        {
            // In this stub only labels are aligned and any other owner ignores the setting,
            // whereas DevExpress aligns the text of every control that owns the appearance, edits
            // and buttons included.
            set
            {
                Label label = owner as Label;
                if (label != null)
                    label.TextAlign = value == HorzAlignment.Far ? ContentAlignment.TopRight
                        : value == HorzAlignment.Center ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
            }
        }
    }

    // Font and colours set through Appearance reach the control they belong to.
    public class AppearanceObject
    {
        private readonly Control owner;
        public AppearanceObject(Control owner)
        {
            this.owner = owner;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(owner);
        }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public Font Font { get { return owner.Font; } set { owner.Font = value; } }
        public Color ForeColor { get { return owner.ForeColor; } set { owner.ForeColor = value; } }
        public Color BackColor { get { return owner.BackColor; } set { owner.BackColor = value; } }
    }
}

namespace DevExpress.XtraLayout
{
    public class LayoutControl { }
}

namespace DevExpress.XtraNavBar
{
    public class NavBarControl { }
    public class NavBarGroup { }
    public class NavBarItem { }
}

namespace DevExpress.XtraScheduler
{
    public class SchedulerControl { }
    public class SchedulerStorage { }
    public class DateNavigator { }
}

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem { }
    public class PrintableComponentLink { }
}

namespace DevExpress.XtraEditors.Repository
{
    // What a TextEdit takes through Properties goes to its text box.
    public class RepositoryItemTextEdit
    {
        private readonly TextBox owner;
        public RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
            Appearance = new AppearanceObject(owner);
        }
        public AppearanceObject Appearance { get; private set; }
        public CharacterCasing CharacterCasing { get { return owner.CharacterCasing; } set { owner.CharacterCasing = value; } }
        public int MaxLength { get { return owner.MaxLength; } set { owner.MaxLength = value; } }
        public bool ReadOnly { get { return owner.ReadOnly; } set { owner.ReadOnly = value; } }
        public char PasswordChar { get { return owner.PasswordChar; } set { owner.PasswordChar = value; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemComboBox
    {
        private readonly ComboBox owner;
        public RepositoryItemComboBox(ComboBox owner) { this.owner = owner; }
        public ComboBox.ObjectCollection Items { get { return owner.Items; } }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class XtraForm : Form
    {
        private readonly LookAndFeel.UserLookAndFeel lookAndFeel = new LookAndFeel.UserLookAndFeel();
        private AppearanceObject appearance;
        public LookAndFeel.UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance ?? (appearance = new AppearanceObject(this)); } }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject(this);
        }
        public AppearanceObject Appearance { get; private set; }
        public LabelAutoSizeMode AutoSizeMode { set { AutoSize = value != LabelAutoSizeMode.None; } }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }
        public RepositoryItemTextEdit Properties { get; private set; }
    }

    public class ButtonEdit : TextEdit { }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; private set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            // This stub allows only picking an item from the list, whereas a DevExpress
            // ComboBoxEdit accepts typed text by default.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox(this);
        }
        public RepositoryItemComboBox Properties { get; private set; }
    }

    public class DateEdit : DateTimePicker
    {
        public DateTime DateTime { get { return Value; } set { Value = value; } }
    }

    public class PanelControl : Panel { }
    public class GroupControl : GroupBox { }
    public class SplitterControl : Splitter { }
    public class CheckEdit : CheckBox { }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl { }
    public class XtraTabPage : TabPage { }
}

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarButtonItem item) { Item = item; }
        public BarButtonItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    // A ribbon button: a tool strip button that raises ItemClick when clicked.
    public class BarButtonItem : ToolStripButton
    {
        public event ItemClickEventHandler ItemClick;
        public string Caption { get { return Text; } set { Text = value; } }
        public BarItemVisibility Visibility
        {
            set { Visible = value == BarItemVisibility.Always || value == BarItemVisibility.OnlyInRuntime; }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarSubItem { }
    public class BarLinkContainerItem { }
    public class BarButtonGroup { }
    public class PopupMenu { }
    public class BarAndDockingController { }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// This stub adds nothing to XtraForm, whereas a DevExpress RibbonForm hosts the ribbon in its
    /// title area.
    /// </summary>
    public class RibbonForm : XtraEditors.XtraForm { }

    public class RibbonControl : ToolStrip { }

    public class RibbonPage { }
    public class RibbonPageGroup { }
    public class ApplicationMenu { }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public GridColumn() { Visible = true; Width = 75; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    using DevExpress.XtraGrid.Columns;

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
        }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;

    public class GridView
    {
        internal GridControl grid;
        public GridView() { Columns = new List<GridColumn>(); }
        public List<GridColumn> Columns { get; private set; }
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        internal string DisplayText(GridColumn column, object value)
        {
            CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, value, Convert.ToString(value));
            if (CustomColumnDisplayText != null)
                CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }

        public DataRow GetFocusedDataRow()
        {
            DataRowView view = grid == null || grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    // The grid shows the rows of its DataSource in the view's columns, each cell's text passed
    // through the view's CustomColumnDisplayText; Enter raises KeyPress.
    public class GridControl : DataGridView
    {
        private GridView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
        }

        public GridView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                mainView.grid = this;
                Columns.Clear();
                foreach (GridColumn column in mainView.Columns)
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    c.DataPropertyName = column.FieldName;
                    c.HeaderText = column.Caption;
                    c.Visible = column.Visible;
                    c.Width = column.Width;
                    c.Tag = column;
                    Columns.Add(c);
                }
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            GridColumn column = e.ColumnIndex < 0 ? null : Columns[e.ColumnIndex].Tag as GridColumn;
            if (column != null && e.RowIndex >= 0)
            {
                e.Value = mainView.DisplayText(column, e.Value);
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                OnKeyPress(new KeyPressEventArgs('\r'));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
