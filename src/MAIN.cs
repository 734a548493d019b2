/*
 * Runs a desktop sales and inventory program as a single instance, with a ribbon form whose main
 * view is a daily trade list. Main parses the launch arguments and takes a named mutex before it
 * builds MAIN. The constructor then works in a fixed order: it may hand off to the updater, swaps
 * in a new updater file, checks the install state, opens the database, runs set_vs, optionally
 * asks for business details, and then settles the user through login or arguments. It fills the
 * trade filters, sets the title, and starts a background serial-key check. Dbconn, sys.ins,
 * user_num and id are the shared state that the later steps read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.IO;
using selvalin.CLASS;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;

using Newtonsoft.Json;
using System.Runtime.InteropServices;



namespace selvalin
{
	public partial class MAIN : DevExpress.XtraBars.Ribbon.RibbonForm
	{
        bool bill = true;
        public ArrayList handl = new ArrayList();

		/// <summary>
		/// Created once in the constructor and shared through DBCONN_Helper.mdbconn and every
		/// dialog opened here. It carries the login flag, user number, office title and permission
		/// checks used by the rest of the form.
		/// </summary>
		private DBCONN Dbconn;
        private DBCONN_SCHEDULER Dbconn_scheduler;

		/// <summary>
		/// Its ins field holds the install state that drives set_vs. 0 asks for a serial, -1 means
		/// a first run and is turned into -2, -2 selects the s2 title, and any negative value shows
		/// the guide panels.
		/// </summary>
		private SYSCHECK sys;
		private DataSet ds;
        private DataSet ds_scheduler;
        private DataTable dt;

        private DevExpress.XtraEditors.LabelControl Label_count;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.LabelControl Label_help;


		private string serial;
		public string id;
		/// <summary>
		/// Filled by set_vs with s1 or s2 before set_title runs, and used there as the part of the
		/// window caption before the dash.
		/// </summary>
		private string stitle="";
        private string s1 = "이지판매재고관리 10 라이트";
        private string s2 = "이지판매재고관리 10 라이트 체험판";
		
		/// <summary>
		/// Set to 0 in the constructor. No other code here reads it.
		/// </summary>
		public int imageindex;
		/// <summary>
		/// Starts at -1, meaning no user is settled yet. It becomes 0 when login is off, or the
		/// login or argument value otherwise, and is then copied to Dbconn.user_num.
		/// </summary>
		public int user_num;
		public bool close;
		public bool running;
		/// <summary>
		/// Set to true by set_vs on a first run (ins -1) or after a serial is accepted. When true,
		/// the constructor shows the business-details dialog.
		/// </summary>
		private bool after_setup;
        public bool exit_now;
        private string cert_version = "10.0.0.0";
        private StatusBar statusBar1;
        private StatusBarPanel status;
        private ImageList imageList1;
        private LabelControl label2;
        private LabelControl label1;
        private TextEdit Textbox_quick;
        private LabelControl label3;
        private ImageList i2;
        private ImageList imageList2;
        private SimpleButton Button_reflash;
        private StatusBarPanel Bar_office;
        private StatusBarPanel Bar_user;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonMain;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraBars.BarButtonItem MenuItemBank;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraTab.XtraTabControl tabMain;
        private DevExpress.XtraTab.XtraTabPage pageInternet;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.WebBrowser Browser;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.TextEdit Textbox_web;
        private DevExpress.XtraEditors.SimpleButton Button_web_home;
        private DevExpress.XtraEditors.SimpleButton Button_web_search;
        private DevExpress.XtraEditors.SimpleButton Button_web_reflash;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.SimpleButton Button_web_foward;
        private DevExpress.XtraEditors.SimpleButton Button_web_stop;
        private DevExpress.XtraEditors.SimpleButton Button_web_back;
        private DevExpress.XtraEditors.PanelControl panel2;
        private DevExpress.XtraGrid.GridControl gridMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gviewMain;
        private DevExpress.XtraGrid.Columns.GridColumn columnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn columnVender;
        private DevExpress.XtraGrid.Columns.GridColumn columnUser;
        private DevExpress.XtraGrid.Columns.GridColumn columnTrade;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrice;
        private DevExpress.XtraGrid.Columns.GridColumn columnMemo;
        private DevExpress.XtraTab.XtraTabPage pageDaily;
        private DevExpress.XtraBars.BarButtonItem barButtonItem33;
        private DevExpress.XtraBars.BarButtonItem barButtonItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem35;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem36;
        private DevExpress.XtraBars.BarButtonItem barButtonItem37;
        private DevExpress.XtraBars.BarButtonItem barButtonItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem41;
        private DevExpress.XtraBars.PopupMenu menuGrid;
        private DevExpress.XtraBars.BarButtonItem barButtonItem42;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.PanelControl panelMain;
        private DevExpress.XtraTab.XtraTabPage pageSearch;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        public DevExpress.XtraEditors.DateEdit Datetimepicker;
        private DevExpress.XtraEditors.SimpleButton Button_quick;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
		private DevExpress.XtraEditors.ComboBoxEdit Combobox_type;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private System.Windows.Forms.ContextMenuStrip conMenuGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 상품판매매출ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 상품구매매입ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 외상대수금ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 외상대지급ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private DevExpress.XtraBars.BarButtonItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem barSubItem6;
        private DevExpress.XtraBars.BarButtonItem barSubItem7;
        private DevExpress.XtraBars.BarButtonItem barSubItem8;
        private DevExpress.XtraBars.BarButtonItem barSubItem9;
        private DevExpress.XtraBars.BarButtonItem barSubItem10;
        private DevExpress.XtraBars.BarButtonItem barSubItem11;
        private DevExpress.XtraBars.BarButtonItem barSubItem12;
        private DevExpress.XtraBars.BarButtonItem barSubItem13;
        private DevExpress.XtraBars.BarButtonItem barSubItem14;
        private DevExpress.XtraBars.BarButtonItem barSubItem15;
        private DevExpress.XtraBars.BarButtonItem barSubItem16;
        private DevExpress.XtraBars.BarButtonItem barSubItem17;
        private DevExpress.XtraBars.BarButtonItem barSubItem18;
        private DevExpress.XtraBars.BarButtonItem barSubItem19;
        private DevExpress.XtraBars.BarButtonItem barSubItem20;
        private DevExpress.XtraBars.PopupMenu menuBank;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu appMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem barButtonItem15;
        private DevExpress.XtraBars.BarSubItem barItemShop;
        private DevExpress.XtraPrinting.PrintingSystem printProduct;
        private DevExpress.XtraPrinting.PrintableComponentLink printLinkProduct;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem16;

        // 일정표
        private DevExpress.XtraTab.XtraTabPage pageDiary;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Show;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Delete;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Modify;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Add;
        private DevExpress.XtraEditors.GroupControl groupControl1;

        private DevExpress.XtraScheduler.SchedulerControl scheduler;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraScheduler.DateNavigator dateNavigator1;
        private ContextMenuStrip conMenuDiaryShow;
        private ToolStripMenuItem MenuItemDiaryShowMonth;
        private ToolStripMenuItem MenuItemDiaryShowWeek;
        private ToolStripMenuItem MenuItemDiaryShowDay;
        private ToolStripMenuItem MenuItemDiaryShowTime;
        private ContextMenuStrip conMenuDiary;
        private ToolStripMenuItem MenuItemDiaryAdd;
        private ToolStripMenuItem MenuItemDiaryModify;
        private ToolStripMenuItem MenuItemDiaryDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuItemDiaryGoToday;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuItemDiaryView;
        private ToolStripMenuItem MenuItemDiaryViewMonth;
        private ToolStripMenuItem MenuItemDiaryViewWeek;
        private ToolStripMenuItem MenuItemDiaryViewDay;
        private ToolStripMenuItem MenuItemDiaryViewTime;
        private System.Windows.Forms.Timer timerAlert;

        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup groupTotal;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem3;
        private DevExpress.XtraNavBar.NavBarItem navBarItem4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem5;
        private DevExpress.XtraNavBar.NavBarItem navBarItem93;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem6;
        private DevExpress.XtraNavBar.NavBarItem navBarItem7;
        private DevExpress.XtraNavBar.NavBarItem navBarItem8;
        private DevExpress.XtraNavBar.NavBarItem navBarItem9;
        private DevExpress.XtraNavBar.NavBarItem navBarItem10;
        private DevExpress.XtraNavBar.NavBarItem navBarItem12;
        private DevExpress.XtraNavBar.NavBarItem navBarItem13;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarItem navBarItem14;
        private DevExpress.XtraNavBar.NavBarItem navBarItem15;
        private DevExpress.XtraNavBar.NavBarItem navBarItem16;
        private DevExpress.XtraNavBar.NavBarItem navBarItem17;
        private DevExpress.XtraNavBar.NavBarItem navBarItem18;
        private DevExpress.XtraNavBar.NavBarItem navBarItem19;
        private DevExpress.XtraNavBar.NavBarItem navBarItem21;
        private DevExpress.XtraNavBar.NavBarItem navBarItem23;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem25;
        private DevExpress.XtraNavBar.NavBarItem navBarItem26;
        private DevExpress.XtraNavBar.NavBarItem navBarItem27;
        private DevExpress.XtraNavBar.NavBarItem navBarItem28;
        private DevExpress.XtraNavBar.NavBarItem navBarItem29;
        private DevExpress.XtraNavBar.NavBarItem navBarItem30;
        private DevExpress.XtraNavBar.NavBarItem navBarItem31;
        private DevExpress.XtraNavBar.NavBarItem navBarItem33;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup5;
        private DevExpress.XtraNavBar.NavBarItem navBarItem35;
        private DevExpress.XtraNavBar.NavBarItem navBarItem36;
        private DevExpress.XtraNavBar.NavBarItem navBarItem37;
        private DevExpress.XtraNavBar.NavBarItem navBarItem38;
        private DevExpress.XtraNavBar.NavBarItem navBarItem39;
        private DevExpress.XtraNavBar.NavBarItem navBarItem40;
        private DevExpress.XtraNavBar.NavBarItem navBarItem41;
        private DevExpress.XtraNavBar.NavBarItem navBarItem42;
        private DevExpress.XtraNavBar.NavBarItem navBarItem43;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup8;
        private DevExpress.XtraNavBar.NavBarItem navBarItem44;
        private DevExpress.XtraNavBar.NavBarItem navBarItem45;
        private DevExpress.XtraNavBar.NavBarItem navBarItem46;
        private DevExpress.XtraNavBar.NavBarItem navBarItem47;
        private DevExpress.XtraNavBar.NavBarItem navBarItem53;
        private DevExpress.XtraNavBar.NavBarItem navBarItem54;
        private DevExpress.XtraNavBar.NavBarItem navBarItem57;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup14;
        private DevExpress.XtraNavBar.NavBarItem navBarItem58;
        private DevExpress.XtraNavBar.NavBarItem navBarItem59;
        private DevExpress.XtraNavBar.NavBarItem navBarItem60;
        private DevExpress.XtraNavBar.NavBarItem navBarItem61;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup15;
        private DevExpress.XtraNavBar.NavBarItem navBarItem62;
        private DevExpress.XtraNavBar.NavBarItem navBarItem63;
        private DevExpress.XtraNavBar.NavBarItem navBarItem64;
        private DevExpress.XtraNavBar.NavBarItem navBarItem65;
        private DevExpress.XtraNavBar.NavBarItem navBarItem67;
        private DevExpress.XtraNavBar.NavBarItem navBarItem68;
        private DevExpress.XtraNavBar.NavBarItem navBarItem90;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup16;
        private DevExpress.XtraNavBar.NavBarItem navBarItem81;
        private DevExpress.XtraNavBar.NavBarItem navBarItem70;
        private DevExpress.XtraNavBar.NavBarItem navBarItem69;
        private DevExpress.XtraNavBar.NavBarItem navBarItem74;
        private DevExpress.XtraNavBar.NavBarItem navBarItem71;
        private DevExpress.XtraNavBar.NavBarItem navBarItem75;
        private DevExpress.XtraNavBar.NavBarItem navBarItem76;
        private DevExpress.XtraNavBar.NavBarItem navBarItem77;
        private DevExpress.XtraNavBar.NavBarItem navBarItem80;
        private DevExpress.XtraNavBar.NavBarItem navBarItem83;
        private DevExpress.XtraNavBar.NavBarItem navBarItem82;
        private DevExpress.XtraNavBar.NavBarItem navBarItem85;
        private DevExpress.XtraNavBar.NavBarItem navBarItem86;
        private DevExpress.XtraNavBar.NavBarItem navBarItem88;
        private DevExpress.XtraNavBar.NavBarItem navBarItem89;
        private DevExpress.XtraNavBar.NavBarItem navBarItem91;
        private DevExpress.XtraNavBar.NavBarItem navBarItem92;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem18;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup13;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup12;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraEditors.CheckEdit checkNewPage;
        private LabelControl labelControl1;
        private TextEdit Textbox_help;
        private SimpleButton Button_help_search;
        private DevExpress.XtraBars.BarButtonItem barButtonRegestry;
        private DevExpress.XtraEditors.SimpleButton btnBestFit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem19;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pop_link;
        private PanelControl panelControl4;
        private DevExpress.XtraEditors.ButtonEdit searchControl1;
        private NavBarGroup navbSearch;
        private NavBarGroup navBarGroup6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem20;
        private DevExpress.XtraBars.BarButtonItem barButtonItem21;
        private System.Windows.Forms.Button button1;
        private DevExpress.Utils.ImageCollection imgTop32;
        private DevExpress.Utils.ImageCollection imageLeft16;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private DevExpress.XtraEditors.SimpleButton btnSlipCopy;
        private DevExpress.XtraBars.BarSubItem barSubItem21;
        private DevExpress.XtraBars.BarButtonItem barButtonProgramFolder;
        private DevExpress.XtraBars.BarButtonItem barButtonDataFolder;
        private DevExpress.XtraBars.BarButtonItem barButtonRestore;

        private Panel lblStep4;
        private Panel lblStep5;
        private Panel lblStepExit;
        private Panel lblStep3;
        private Panel lblStep2;
        private Panel lblStep1;
        private StatusBarPanel Bar_mobile;
		private System.ComponentModel.IContainer components;
        private bool dataSave;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

		/// <summary>
		/// run is true on a plain start, which allows the updater hand-off. isOldUpdate chooses
		/// between showing the LOGIN dialog (true) and taking the user from strUserNum and
		/// strUserName (false).
		/// </summary>
		public MAIN(bool run, bool isOldUpdate, string strUserNum, string strUserName)
		{
			// These three styles make the form paint itself through a double buffer, which cuts
			// flicker when it redraws.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);

            // Any failure while building FireWall is ignored, so startup goes on without it.
            try
            {
                new selvalin.CLASS.FireWall(Application.StartupPath);
            }
            catch
            {

            }
            
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "vs2010";
            DevExpress.Skins.SkinManager.EnableFormSkins();

			// On a plain start the updater takes over when it exists. Main treats the
			// "ApplicationRun" argument as run = false, so a start that carries it does not
			// redirect again.
			if(run == true)
			{
				if(!new FileInfo(Application.StartupPath+"\\update.exe").Exists)
				{
					// With no updater on disk the program carries on itself and falls back to the
					// login-dialog path.
					isOldUpdate = true;
				}
				else
				{
					System.Diagnostics.Process.Start(Application.StartupPath+"\\update.exe","ApplicationRun");
					System.Environment.Exit(0);
				}
			}


			// Must come before any control is touched. The update swap, set_vs and the filter
			// setup below all use controls that are created here.
			InitializeComponent();

			

			try
			{
				// A waiting update1.exe overwrites update.exe and is then deleted. The two
				// one-second sleeps add about two seconds to startup in that case. Any failure is
				// logged and startup continues.
				if(new FileInfo(Application.StartupPath+"\\update1.exe").Exists)
				{
					System.Threading.Thread.Sleep(1000);
                    System.IO.File.Copy(Application.StartupPath + "\\update1.exe", Application.StartupPath + "\\update.exe", true);
                    System.Threading.Thread.Sleep(1000);
                    System.IO.File.Delete(Application.StartupPath + "\\update1.exe");
				}
			}
			catch(System.Exception e)
			{
				exception(e.ToString());
			}

			sys = new SYSCHECK();


			// The state read here is what set_vs branches on, so this call must come before
			// set_vs.
			sys.ins = sys.check_version();
            sys.SetBrowserEmulationVersion();

			try
            {
				INPUTCONFIG i;

				close = false;
				running = false;

				// Walks the whole control tree recursively. It runs after InitializeComponent so
				// that the controls exist.
				style(this);   //////// 모든 컨트롤에 flat Style 을 적용/////////////////
				imageindex = 0;   ///////사이드 메뉴 이미지의 인덱스 정보를 받는다. (이미지의 변화를 주기위함)///////
				// The connection has to exist before set_vs, because set_vs may call
				// Update_init_data or Delete_init_data on it.
				Dbconn = new DBCONN(after_setup);   ///////데이터베이스의 접속 생성및 기본 ds/dt/com 을 생성한다////
                
                DBCONN_Helper.mdbconn = Dbconn;
				
				user_num = -1;

                // A failed database version check only shows the version value. Startup does not
                // stop.
                if(!Dbconn.Check_db_version())
                {
                    MessageBox.Show(Dbconn.version.ToString());
                }
				
                Dbconn.Check_config_version();
				// May end the process if the serial dialog is cancelled or an exception occurs. It
				// also sets after_setup, which the next block reads.
				set_vs();   //버전 정보 확인 체크

				// The office name typed into the dialog becomes Dbconn.office_title. set_title
				// later shows it in the caption and the status bar.
				if(after_setup == true)////사업장정보를 입력받는 화면
				{
					i = new INPUTCONFIG(Dbconn,2, 0, this);
					i.ShowDialog(this);
					Dbconn.office_title = i.Textbox_office_names.Text;
					i.Dispose();
				}



				if(Dbconn.login)//////로그인 창을출력한다.
				{
					if(isOldUpdate)
					{
						using(LOGIN login = new LOGIN(this,Dbconn))
						{
							login.ShowDialog(this);

							// Any result other than OK, including closing the dialog, ends the
							// process.
							if(login.DialogResult != DialogResult.OK)
							{
								Environment.Exit(0);
							}

							// The dialog receives this form, so user_num now holds whatever the
							// dialog left there. A value of 0 switches Dbconn.login off, and
							// CheckShowDaily then shows no restriction list.
							if(user_num == 0)
							{
								Dbconn.login = false;
							}
						}
					}
					else
					{
						// A non-numeric strUserNum makes Convert.ToInt32 throw. The catch below
						// logs it, and the date, filter and title setup are skipped.
						id = strUserName;
						user_num = Convert.ToInt32(strUserNum);
					}
				}
				else
				{
					// With login disabled the session always runs as user 0 under the fixed
					// administrator name.
					user_num = 0;
					id = "관리자";
				}

				Dbconn.user_num = user_num;
               

				// Setting the date raises ValueChanged, which calls Button_reflash_Click. The
				// combo has no items yet, so its SelectedIndex is -1 and the guard skips loading.
				Datetimepicker.DateTime = System.DateTime.Now;          /////.datetimepick///////////////

				// Index 0 is the all-trades entry and the others are single trade types.
				// Button_reflash_Click passes the selected text to Db_load_daily.
				this.Combobox_type.Properties.Items.Add("모든 거래");
				this.Combobox_type.Properties.Items.Add("매입");
				this.Combobox_type.Properties.Items.Add("매출");
				this.Combobox_type.Properties.Items.Add("수금");
				this.Combobox_type.Properties.Items.Add("지급");

				// Changing the index from -1 to 0 raises SelectedIndexChanged. That loads today's
				// list of all trades, the first real load of the grid.
				this.Combobox_type.SelectedIndex = 0;

			
				set_title();

				// Index 1 of the returned array is used as the fax web ID. An array shorter than
				// two elements throws, and the catch below logs the error.
				string[] admin_serial = Dbconn.Db_load_admin_serial();
                clsEasyFax.WebID = admin_serial[1];
                
				SelvaLin_Common.main = this;
			}
			catch(System.Exception e)
			{
                
				exception(e.ToString());
			}
            // This line sits outside the try. An exception here leaves the constructor and reaches
            // Main's catch, which logs it and shows the message.
            System.Data.DataTable dtAdmin = Dbconn.GetAdminData();
            // The key check runs on a separate thread, so the constructor returns and the form
            // opens without waiting for it.
            System.Threading.Thread thrAdmin = new System.Threading.Thread(delegate() { collect_key(dtAdmin); return; });

            thrAdmin.Start();           
		
		}
        /// <summary>
        /// Checks the CD key against the user database and does nothing more when the check passes.
        /// When it fails, it shows the certificate alert. A DialogResult.Abort from that dialog
        /// means a web ID was entered, which is saved to the admin table and passed to
        /// collect_webid_update. Every exception is logged through Dbconn.
        /// </summary>
        private void collect_key(System.Data.DataTable dtAdmin)
        {
            try
            {
                selvalin.CLASS.DB_CLASS.Serial_Key_Collect process = new selvalin.CLASS.DB_CLASS.Serial_Key_Collect(dtAdmin);
                if(!process.checkCdKeyUserDB())
                {
                    frmCertAlart frmCert = new frmCertAlart(process.isShowWebId);
                    if (frmCert.ShowDialog() == DialogResult.Abort)
                    {
                        Dbconn.Db_admin_input_web_id(frmCert.strWebId);
                        process.collect_webid_update(frmCert.strWebId);
                        MessageBox.Show("웹아이디가 등록되었습니다.");
                    }
                }
            }
            catch (Exception e)
            {
                Dbconn.exception(e.ToString());
            }
        }


		/// <summary>
		/// Reloads the XML settings, then applies the order-menu permissions before writing the
		/// caption and status bar. For example, if office_title is "Store A", the caption becomes
		/// stitle + "-Store A", and the first status panel shows the same text.
		/// </summary>
		private void set_title()
		{
			if(Dbconn != null)
			{
				Dbconn.xml_setting();
			}
			

			menu_setting();
	
	

			this.Text = stitle+"-"+Dbconn.office_title;
			status.Text = this.Text;

			Bar_office.Text = "사업장명 : "+Dbconn.office_title;
           
            CheckShowDaily();
			statusBar1.Refresh();
		}

        public void CheckShowDaily()
        {
            // Gathers, as a list with a trailing comma, every trade type the current user cannot
            // open. Each can_open call uses empty first and second arguments, so only the type
            // name varies.
            string strNoShow = "";
            strNoShow += Dbconn.can_open("", "", "매입") ? "" : "매입,";
            strNoShow += Dbconn.can_open("", "", "매출") ? "" : "매출,";
            strNoShow += Dbconn.can_open("", "", "수금") ? "" : "수금,";
            strNoShow += Dbconn.can_open("", "", "지급") ? "" : "지급,";
            strNoShow += Dbconn.can_open("", "", "입출금") ? "" : "입출금,";
            strNoShow += Dbconn.can_open("", "", "조립") ? "" : "조립,";

            // With login off, no restrictions are shown, even if can_open refused some types.
            if(!Dbconn.login)
            {
                strNoShow = "";
            }

            // Drops the trailing comma and adds parentheses. If only purchase and assembly are
            // refused, "매입,조립," becomes "(매입,조립)", and the panel reads "사용자 : " + id + "(매입,조립)".
            if (strNoShow != "")
            {
                strNoShow = "(" + strNoShow.Substring(0, strNoShow.Length - 1) + ")";
            }

            Bar_user.Text = "사용자 : " + id+ strNoShow;

        }


		/// <summary>
		/// Turns sys.ins into first-run and title decisions. For example, a first run with ins -1
		/// sets after_setup and ins -2, then picks s2 and shows the guide panels. Any exception is
		/// shown and ends the process.
		/// </summary>
		private void set_vs()
		{
			try
			{
                if (sys.ins != 0)
                {
                    if (sys.ins == -1)
                    {
                        this.after_setup = true;
                        sys.ins = -2;
                    }
                }
                else
                {
                    // Only state 0 asks for a serial. After OK, the state is read again from
                    // check_version. -2 updates the initial sample data, and any other value
                    // deletes it. Cancel ends the process.
                    using (INPUTSERIAL i = new INPUTSERIAL())
                    {
                        if (i.ShowDialog(this) == DialogResult.OK)
                        {
                            sys.ins = i.ins;
                            after_setup = true;
                            sys.ins = sys.check_version();

                            if (sys.ins == -2)
                            {
                                Dbconn.Update_init_data();
                            }
                            else
                            {
                                Dbconn.Delete_init_data();
                            }
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }
                }

                // -2 selects s2 for the caption and every other state selects s1. Both branches
                // leave the registration button visible.
                if(sys.ins==-2)
                {
                    this.stitle = s2;
                  
                    barButtonRegestry.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.stitle = s1;

                    barButtonRegestry.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
               

		
                // Every negative state, not only -2, shows the step-by-step guide at the bottom of
                // the form.
                if (sys.ins < 0)
                {
                    panelStepShow(true);
                }
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.ToString());
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Writes the text to the shared exception log through the static DBCONN method, without
		/// showing anything to the user.
		/// </summary>
		private void exception(string e)
		{
			DBCONN.write_exception(e);
		}

		/// 사용자가 열 수 없는 주문서 메뉴는 막는다.
		private void menu_setting()
		{
			// Each order button is enabled only when the user may open that trade type. The sales
			// button checks 매출 and the purchase button checks 매입.
			barButtonItem1.Enabled = Dbconn.can_open("", "", "매출");
			barButtonItem2.Enabled = Dbconn.can_open("", "", "매입");
		}

		/// <summary>
		/// Shows or hides the five step panels and the close link together. step_setting creates
		/// them all hidden.
		/// </summary>
		private void panelStepShow(bool show)
		{
			lblStep1.Visible = show;
			lblStep2.Visible = show;
			lblStep3.Visible = show;
			lblStep4.Visible = show;
			lblStep5.Visible = show;
			lblStepExit.Visible = show;
		}

		private void lblStepExit_Click(object sender, EventArgs e)
		{
			panelStepShow(false);
		}

		/// 고른 날짜와 거래 종류의 거래 목록
		private void Button_reflash_Click(object sender, EventArgs e)
		{
			// Shared by the button, the date change and the type change. The index check skips the
			// early date event raised before the combo has items.
			if (Dbconn != null && Combobox_type.SelectedIndex >= 0)
			{
				gridMain.DataSource = Dbconn.Db_load_daily(Datetimepicker.DateTime, Combobox_type.Text);
			}
		}

		/// 저장된 주문서를 그 종류의 거래로 옮기고 오늘의 거래 목록에 보인다.
		public void update_trade(int key, string type, bool silent)
		{
			// Records the conversion under the current user's id. Unless silent, it switches to
			// the daily tab and resets the date to now, which raises ValueChanged and loads once
			// already. The explicit refresh that follows then loads again. When silent, the
			// refresh keeps whatever date is selected.
			Dbconn.Db_order_to_trade(key, type, id);
			if (!silent)
			{
				tabMain.SelectedTab = pageDaily;
				Datetimepicker.DateTime = DateTime.Now;
			}
			Button_reflash_Click(this, EventArgs.Empty);
		}

		private void order_open(string type)
		{
			// The order dialog is modal and receives this form. It is disposed when it closes.
			using (INPUTORDER order = new INPUTORDER(Dbconn, this, type))
			{
				order.ShowDialog(this);
			}
		}

		private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			order_open("매출");
		}

		private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			order_open("매입");
		}

		private void barButtonRegestry_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Opens the registration dialog modally and disposes it when it closes.
			using (ASIGNMENT asignment = new ASIGNMENT())
			{
				asignment.ShowDialog(this);
			}
		}
        
		/// <summary>
		/// A lone "ApplicationRun" argument skips the updater and keeps the login dialog.
		/// "ApplicationRun" followed by at least two more arguments also skips the updater, but
		/// takes the user number and name from them, with "|" replaced by a space, so "a|b" becomes
		/// "a b". Exactly two arguments match neither case, so the start counts as plain.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			bool isOldUpdate = false;

			string strUserNum = "-1";
			string strUserName = "";
			 bool run = true;
            if (args.Length == 1 && args[0] == "ApplicationRun")
            {
                run = false;
                isOldUpdate = true;
            }

            if (args.Length >= 3 && args[0] == "ApplicationRun")
            {
                run = false;
                strUserNum = args[1];
                strUserName =args[2].Replace("|", " ");
            }

			try
			{
				bool createNew = true;

				// The mutex is named after the product, so a second start finds it already owned,
				// shows a message and opens no form.
				System.Threading.Mutex m = new System.Threading.Mutex( true, Application.ProductName, out createNew );
				if( createNew == true ) // 최초 실행
				{
					DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "vs2010";
					DevExpress.LookAndFeel.UserLookAndFeel.Default.UseDefaultLookAndFeel = false;
					
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new MAIN(run, isOldUpdate, strUserNum, strUserName));
					// Runs only after the main form closes and Application.Run returns.
					m.ReleaseMutex();//app 종료시에 release 한번더
				}
				else // 최초 실행 아님
				{
					System.Windows.Forms.MessageBox.Show("프로그램이 이미 실행되어 있습니다.");
				}
			}
			catch(System.Exception e)
			{
				// Both logs the error and shows its message, so startup failures that reach here
				// are visible to the user.
				DBCONN.write_exception(e.ToString());
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Releases the designer components along with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the ribbon with the two order buttons and the registration button. It also builds
		/// the daily tab with its date, type and refresh controls over the grid, the three-panel
		/// status bar, and the six hidden guide panels. The date change, the type change and the
		/// refresh button are all wired to Button_reflash_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ribbonMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonRegestry = new DevExpress.XtraBars.BarButtonItem();
			this.tabMain = new DevExpress.XtraTab.XtraTabControl();
			this.pageDaily = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.Datetimepicker = new DevExpress.XtraEditors.DateEdit();
			this.Combobox_type = new DevExpress.XtraEditors.ComboBoxEdit();
			this.Button_reflash = new DevExpress.XtraEditors.SimpleButton();
			this.gridMain = new DevExpress.XtraGrid.GridControl();
			this.gviewMain = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.columnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnVender = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnUser = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnTrade = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnPrice = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnMemo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.status = new System.Windows.Forms.StatusBarPanel();
			this.Bar_office = new System.Windows.Forms.StatusBarPanel();
			this.Bar_user = new System.Windows.Forms.StatusBarPanel();
			this.lblStep1 = new System.Windows.Forms.Panel();
			this.lblStep2 = new System.Windows.Forms.Panel();
			this.lblStep3 = new System.Windows.Forms.Panel();
			this.lblStep4 = new System.Windows.Forms.Panel();
			this.lblStep5 = new System.Windows.Forms.Panel();
			this.lblStepExit = new System.Windows.Forms.Panel();
			this.tabMain.SuspendLayout();
			this.pageDaily.SuspendLayout();
			this.panelControl3.SuspendLayout();
			this.SuspendLayout();
			// ribbonMain
			this.ribbonMain.Font = new System.Drawing.Font("굴림", 9F);
			this.ribbonMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.barButtonItem1, this.barButtonItem2, this.barButtonRegestry });
			this.ribbonMain.Name = "ribbonMain";
			this.barButtonItem1.Caption = "매출 주문서";
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			this.barButtonItem2.Caption = "매입 주문서";
			this.barButtonItem2.Name = "barButtonItem2";
			this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
			this.barButtonRegestry.Caption = "제품 등록";
			this.barButtonRegestry.Name = "barButtonRegestry";
			this.barButtonRegestry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRegestry_ItemClick);
			// tabMain
			this.tabMain.Controls.Add(this.pageDaily);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Name = "tabMain";
			this.pageDaily.Controls.Add(this.gridMain);
			this.pageDaily.Controls.Add(this.panelControl3);
			this.pageDaily.Name = "pageDaily";
			this.pageDaily.Text = "일일 거래 내역";
			// panelControl3
			this.panelControl3.Controls.Add(this.Datetimepicker);
			this.panelControl3.Controls.Add(this.Combobox_type);
			this.panelControl3.Controls.Add(this.Button_reflash);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(760, 34);
			this.Datetimepicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.Datetimepicker.Location = new System.Drawing.Point(6, 6);
			this.Datetimepicker.Name = "Datetimepicker";
			this.Datetimepicker.Size = new System.Drawing.Size(120, 21);
			this.Datetimepicker.ValueChanged += new System.EventHandler(this.Button_reflash_Click);
			this.Combobox_type.Location = new System.Drawing.Point(134, 6);
			this.Combobox_type.Name = "Combobox_type";
			this.Combobox_type.Size = new System.Drawing.Size(100, 21);
			this.Combobox_type.SelectedIndexChanged += new System.EventHandler(this.Button_reflash_Click);
			this.Button_reflash.Location = new System.Drawing.Point(242, 5);
			this.Button_reflash.Name = "Button_reflash";
			this.Button_reflash.Size = new System.Drawing.Size(80, 23);
			this.Button_reflash.Text = "새로 고침";
			this.Button_reflash.Click += new System.EventHandler(this.Button_reflash_Click);
			// gridMain
			this.columnNumber.Caption = "번호";
			this.columnNumber.FieldName = "num";
			this.columnNumber.Width = 60;
			this.columnVender.Caption = "거래처";
			this.columnVender.FieldName = "customer";
			this.columnVender.Width = 160;
			this.columnUser.Caption = "사용자";
			this.columnUser.FieldName = "user_name";
			this.columnTrade.Caption = "거래";
			this.columnTrade.FieldName = "type";
			this.columnPrice.Caption = "금액";
			this.columnPrice.FieldName = "price";
			this.columnPrice.Width = 100;
			this.columnMemo.Caption = "메모";
			this.columnMemo.FieldName = "memo";
			this.columnMemo.Width = 200;
			this.gviewMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.columnNumber, this.columnVender, this.columnUser, this.columnTrade, this.columnPrice, this.columnMemo });
			this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMain.MainView = this.gviewMain;
			this.gridMain.Name = "gridMain";
			// statusBar1
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this.status, this.Bar_office, this.Bar_user });
			this.statusBar1.ShowPanels = true;
			this.status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.Bar_office.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.Bar_user.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			// 시작 안내 (panelStepShow)
			this.step_setting(this.lblStep1, "1단계 : 거래처와 상품이 견본으로 들어 있습니다.");
			this.step_setting(this.lblStep2, "2단계 : [매출 주문서] 또는 [매입 주문서]로 주문서를 작성합니다.");
			this.step_setting(this.lblStep3, "3단계 : 주문서를 저장하고 인쇄합니다.");
			this.step_setting(this.lblStep4, "4단계 : [전표 작성으로] 주문서를 거래로 옮깁니다.");
			this.step_setting(this.lblStep5, "5단계 : 일일 거래 내역에서 그날의 거래를 확인합니다.");
			this.step_setting(this.lblStepExit, "[안내 닫기]");
			this.lblStepExit.Controls[0].Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblStepExit.Controls[0].Click += new System.EventHandler(this.lblStepExit_Click);
			// MAIN
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.lblStep1);
			this.Controls.Add(this.lblStep2);
			this.Controls.Add(this.lblStep3);
			this.Controls.Add(this.lblStep4);
			this.Controls.Add(this.lblStep5);
			this.Controls.Add(this.lblStepExit);
			this.Controls.Add(this.ribbonMain);
			this.Controls.Add(this.statusBar1);
			this.Font = new System.Drawing.Font("굴림", 9F);
			this.LookAndFeel.SkinName = "VS2010";
			this.Name = "MAIN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.tabMain.ResumeLayout(false);
			this.pageDaily.ResumeLayout(false);
			this.panelControl3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Fills a guide panel with one left-aligned label, then docks the panel at the bottom at
		/// 22 pixels high with a light yellow background and leaves it hidden. The close-link
		/// handler is attached to that label as Controls[0].
		/// </summary>
		private void step_setting(Panel step, string text)
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = text;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			step.BackColor = System.Drawing.Color.LightYellow;
			step.Controls.Add(label);
			step.Dock = DockStyle.Bottom;
			step.Height = 22;
			step.Visible = false;
		}



		/// <summary>
		/// Recurses through every child control. It gives WinForms buttons and labels the System
		/// flat style, except those named b1–b3 or l1–l3, and always does so for group boxes. An
		/// exception is logged and ends the loop at that level.
		/// </summary>
		private void style(Control parent)
		{
			try
			{
				foreach(Control c in parent.Controls)
				{
					// is this control is a button
					System.Windows.Forms.Button b = c as System.Windows.Forms.Button;
					System.Windows.Forms.GroupBox g = c as System.Windows.Forms.GroupBox;
					System.Windows.Forms.Label l = c as System.Windows.Forms.Label;
					
					if( b != null) 
					{
						// set the flat style to system to use windows theme
						if(b.Name != "b1" && b.Name != "b2" && b.Name != "b3")
							b.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
			
					else if(g != null)
					{
						g.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}
					else if(l != null)
					{
						if(l.Name != "l1" && l.Name != "l2" && l.Name != "l3")
							l.FlatStyle = System.Windows.Forms.FlatStyle.System;
					}

					style(c);
				}
			}
			catch(System.Exception e)
			{
					exception(e.ToString());
			}
		}
		#endregion
	}
}
