/*
 * Opens the SQLite file office.mdb beside the executable through ODBC and runs every query through
 * command, which binds positional "?" parameters. The constructor shows a message and ends the
 * process when the file cannot be opened. Db_open fills office_title and login, and can_open then
 * uses login with user_num to decide menu access. Check_config_version must run before
 * xml_setting, so that setting.xml exists with the expected version when the decimal places are
 * read. Errors are appended to err.log by write_exception, and the order and trade helpers copy
 * rows from orders and order_sub into trade and trade_sub.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;

namespace selvalin
{
	public class DBCONN
	{
		/// <summary>
		/// Check_db_version compares the config table's version text with program_version as an
		/// exact string, so "10" and "10.0" count as different; config_version is the value
		/// setting.xml must carry.
		/// </summary>
		private const string program_version = "10.0";
		private const string config_version = "10.0";

		/// <summary>
		/// Trailing slashes are trimmed so that folder + "\\office.mdb" has a single separator,
		/// e.g. "C:\app\" becomes "C:\app".
		/// </summary>
		public static string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

		private OdbcConnection conn;
		public string version;
		public string office_title;
		public bool login;
		/// <summary>
		/// A value of 0 makes can_open grant every menu.
		/// </summary>
		public int user_num;
		public int keyindex = -1;
		public int unit_point;
		public int price_point;

		public DBCONN(bool after_setup)
		{
			string path = folder + "\\office.mdb";
			// When opening fails, the dialog is shown modally and Environment.Exit(0) ends the
			// process, so no caller ever holds a DBCONN without an open connection.
			if (!Db_open(path))
			{
				using (frmOffieMessage message = new frmOffieMessage(path))
				{
					message.ShowDialog();
				}
				Environment.Exit(0);
			}
		}

		/// 자료 파일을 열고 사업장 정보를 읽는다. 파일이 없거나 자료 파일이 아니면 false.
		public bool Db_open(string path)
		{
			try
			{
				// A missing file returns false before any connection is made and writes nothing to
				// err.log; only exceptions from opening or querying are logged.
				if (!new FileInfo(path).Exists)
				{
					return false;
				}
				// The driver is given forward slashes, e.g. C:\app\office.mdb becomes
				// C:/app/office.mdb.
				conn = new OdbcConnection("Driver=SQLite3;Database=" + path.Replace('\\', '/'));
				conn.Open();
				DataTable config = Db_select("SELECT office_title FROM config");
				// An empty config table gives an empty title instead of throwing.
				office_title = config.Rows.Count > 0 ? config.Rows[0]["office_title"].ToString() : "";
				// login is true as soon as one user row exists, and that is what makes can_open
				// look up per-user restrictions.
				login = Convert.ToInt32(Db_select("SELECT COUNT(*) FROM users").Rows[0][0]) > 0;
				return true;
			}
			catch (Exception e)
			{
				exception(e.ToString());
				return false;
			}
		}

		private OdbcCommand command(string sql, object[] values)
		{
			OdbcCommand cmd = new OdbcCommand(sql, conn);
			foreach (object value in values)
			{
				// ODBC parameters are positional, so values must follow the order of the "?" marks
				// in sql; a decimal is bound as a double, e.g. 12.5m goes in as 12.5.
				cmd.Parameters.AddWithValue("?", value is decimal ? Convert.ToDouble(value) : value);
			}
			return cmd;
		}

		public DataTable Db_select(string sql, params object[] values)
		{
			DataTable table = new DataTable();
			using (OdbcDataAdapter adapter = new OdbcDataAdapter(command(sql, values)))
			{
				adapter.Fill(table);
			}
			return table;
		}

		public int Db_execute(string sql, params object[] values)
		{
			using (OdbcCommand cmd = command(sql, values))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public void exception(string ee)
		{
			write_exception(ee);
		}

		/// err.log 에 오류를 남긴다. 자료 파일을 열기 전에도(MAIN 의 업데이트 파일 복사, Main) 쓴다.
		public static void write_exception(string ee)
		{
			// Any failure while logging is swallowed, so write_exception never throws to its
			// caller.
			try
			{
				DataSet set = new DataSet();
				// err.log is a DataSet XML file. Each call reads the whole file, adds one row to
				// column list of table log, and rewrites the file, creating the table and column
				// when they are absent.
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
				// Each entry is the local time, a newline, then the message.
				set.Tables["log"].Rows.Add(DateTime.Now.ToString() + "\n" + ee);
				set.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch
			{
			}
		}

		public bool Check_db_version()
		{
			// This throws when config has no rows; the text read is kept in the public version
			// field.
			version = Db_select("SELECT version FROM config").Rows[0]["version"].ToString();
			return version == program_version;
		}

		/// setting.xml 이 없거나 다른 버전이면 기본값으로 새로 쓴다.
		public void Check_config_version()
		{
			string path = folder + "\\setting.xml";
			DataSet set = new DataSet();
			if (new FileInfo(path).Exists)
			{
				set.ReadXml(path);
			}
			// The file is rewritten when it is missing, has no setting table, or its first row's
			// version differs. Anything else in it is discarded, and unit_point and price_point
			// are reset to "0".
			if (!set.Tables.Contains("setting") || set.Tables["setting"].Rows[0]["version"].ToString() != config_version)
			{
				set = new DataSet("selvalin");
				DataTable setting = set.Tables.Add("setting");
				setting.Columns.Add("version");
				setting.Columns.Add("unit_point");
				setting.Columns.Add("price_point");
				setting.Rows.Add(config_version, "0", "0");
				set.WriteXml(path);
			}
		}

		/// 수량과 단가의 소수점 자리수를 setting.xml 에서 읽는다.
		public void xml_setting()
		{
			DataSet set = new DataSet();
			// This relies on setting.xml holding a setting row, as Check_config_version ensures;
			// each value is parsed as an integer, e.g. "2" gives 2.
			set.ReadXml(folder + "\\setting.xml");
			unit_point = Convert.ToInt32(set.Tables["setting"].Rows[0]["unit_point"]);
			price_point = Convert.ToInt32(set.Tables["setting"].Rows[0]["price_point"]);
		}

		public bool can_open(string menu, string sub_menu, string type)
		{
			if (!login || user_num == 0)
			{
				return true;
			}
			DataTable user = Db_select("SELECT no_open FROM users WHERE num = ?", user_num);
			// no_open is a comma-separated list, and a type is blocked only on an exact match:
			// "매입,매출" blocks "매출" but not " 매출". A user num with no row is allowed everything.
			return user.Rows.Count == 0 || Array.IndexOf(user.Rows[0]["no_open"].ToString().Split(','), type) < 0;
		}

		/// 체험판: 견본 거래를 오늘 날짜로 옮긴다.
		public void Update_init_data()
		{
			// Dates are stored as yyyy-MM-dd text, which is the format Db_load_daily and
			// Db_order_to_trade match on.
			Db_execute("UPDATE trade SET date = ? WHERE init = 1", DateTime.Now.ToString("yyyy-MM-dd"));
		}

		/// 정품 등록: 견본 자료를 지운다.
		public void Delete_init_data()
		{
			// trade_sub rows must go first, because they are found through trade rows with init =
			// 1; once those trade rows are deleted, this subquery would find nothing.
			Db_execute("DELETE FROM trade_sub WHERE trade_num IN (SELECT num FROM trade WHERE init = 1)");
			Db_execute("DELETE FROM trade WHERE init = 1");
			Db_execute("DELETE FROM product WHERE init = 1");
			Db_execute("DELETE FROM customer WHERE init = 1");
		}

		public DataTable GetAdminData()
		{
			return Db_select("SELECT serial, web_id FROM admin");
		}

		public string[] Db_load_admin_serial()
		{
			DataTable admin = GetAdminData();
			if (admin.Rows.Count == 0)
			{
				// With no admin row the result is still two empty strings, so callers can read [0]
				// and [1] without a check.
				return new string[] { "", "" };
			}
			return new string[] { admin.Rows[0]["serial"].ToString(), admin.Rows[0]["web_id"].ToString() };
		}

		public void Db_admin_input_web_id(string web_id)
		{
			// There is no WHERE clause, so every admin row receives this web id.
			Db_execute("UPDATE admin SET web_id = ?", web_id);
		}

		public void Db_save_config(string title, string owner, string tel)
		{
			// Every config row is updated, and office_title is updated too so it matches what is
			// stored.
			Db_execute("UPDATE config SET office_title = ?, office_owner = ?, office_tel = ?", title, owner, tel);
			office_title = title;
		}

		public DataTable Db_load_user(string id, string pass)
		{
			return Db_select("SELECT num, id FROM users WHERE id = ? AND pass = ?", id, pass);
		}

		/// 그날의 거래 (type 이 "모든 거래" 이면 모든 종류)
		public DataTable Db_load_daily(DateTime date, string type)
		{
			string sql = "SELECT t.num, c.name AS customer, t.user_name, t.type, t.price, t.memo FROM trade t LEFT JOIN customer c ON c.num = t.customer WHERE t.date = ?";
			// Only the exact text "모든 거래" returns all types; any other value filters on t.type.
			// The LEFT JOIN keeps trades that have no customer row, with customer null.
			if (type == "모든 거래")
			{
				return Db_select(sql + " ORDER BY t.num", date.ToString("yyyy-MM-dd"));
			}
			return Db_select(sql + " AND t.type = ? ORDER BY t.num", date.ToString("yyyy-MM-dd"), type);
		}

		public DataTable Db_load_customer(string name)
		{
			// The name is wrapped in % for a substring match, so an empty name lists every
			// customer.
			return Db_select("SELECT num, name FROM customer WHERE name LIKE ? ORDER BY name", "%" + name + "%");
		}

		public DataTable Db_load_product()
		{
			return Db_select("SELECT num, name, price, sub_type FROM product ORDER BY name");
		}

		public int Db_save_order(string type, string customer, int bamount, DataTable lines)
		{
			Db_execute("INSERT INTO orders (type, customer, bamount, date, user_num) VALUES (?, ?, ?, ?, ?)", type, customer, bamount, DateTime.Now.ToString("yyyy-MM-dd"), user_num);
			// The new order's key is read back as MAX(num) right after the insert, which assumes
			// num grows with each insert; every order_sub row is linked by that key.
			int key = Convert.ToInt32(Db_select("SELECT MAX(num) FROM orders").Rows[0][0]);
			foreach (DataRow line in lines.Rows)
			{
				// The values go in by position, so the order_sub columns must be in this order,
				// and each row of lines needs the columns product, name, sub_type, unit,
				// stock_price, supply_price and tax_price.
				Db_execute("INSERT INTO order_sub VALUES (?, ?, ?, ?, ?, ?, ?, ?)", key, line["product"], line["name"], line["sub_type"], line["unit"], line["stock_price"], line["supply_price"], line["tax_price"]);
			}
			return key;
		}

		/// 주문서를 그 종류의 오늘 거래로 옮긴다 (합계 = 공급가액 + 세액).
		public void Db_order_to_trade(int key, string type, string user_name)
		{
			// The trade price is the sum of supply_price + tax_price over the order's lines, e.g.
			// lines of 1000+100 and 2000+200 give 3300. init is 0, so Delete_init_data never
			// removes the new trade.
			Db_execute("INSERT INTO trade (date, type, customer, user_name, price, memo, init) SELECT ?, ?, customer, ?, (SELECT SUM(supply_price + tax_price) FROM order_sub WHERE order_num = ?), '', 0 FROM orders WHERE num = ?", DateTime.Now.ToString("yyyy-MM-dd"), type, user_name, key, key);
			// The new trade's key is read back as MAX(num) in the same way as in Db_save_order;
			// trade_sub rows are then copied from the order's lines under that key.
			int trade = Convert.ToInt32(Db_select("SELECT MAX(num) FROM trade").Rows[0][0]);
			Db_execute("INSERT INTO trade_sub SELECT ?, product, name, sub_type, unit, stock_price, supply_price, tax_price FROM order_sub WHERE order_num = ?", trade, key);
		}
	}

	public class DBCONN_SCHEDULER
	{
	}

	public static class DBCONN_Helper
	{
		/// <summary>
		/// A process-wide DBCONN reference, reachable without passing the connection around.
		/// </summary>
		public static DBCONN mdbconn;
	}

	public static class clsEasyFax
	{
		public static string WebID;
	}

	public static class SelvaLin_Common
	{
		public static MAIN main;
	}
}
