using System;
using System.Configuration;
using System.Data;
using System.Net;
using System.Text;

namespace selvalin.CLASS.DB_CLASS
{
	/// 제품번호와 웹아이디의 연결을 사용자 DB (cert_url) 에서 확인하고 모은다.
	public class Serial_Key_Collect
	{
		public bool isShowWebId;
		private string serial;

		public Serial_Key_Collect(DataTable dtAdmin)
		{
			serial = dtAdmin.Rows.Count > 0 ? dtAdmin.Rows[0]["serial"].ToString() : "";
		}

		/// 제품번호가 없거나 사용자 DB 에 웹아이디가 있으면 true. 사용자 DB 가 제품번호를 알면 isShowWebId.
		public bool checkCdKeyUserDB()
		{
			if (serial == "")
			{
				return true;
			}
			string web_id = request("cdkey=" + Uri.EscapeDataString(serial));
			isShowWebId = web_id != "NONE";
			return isShowWebId && web_id != "";
		}

		public void collect_webid_update(string webid)
		{
			request("cdkey=" + Uri.EscapeDataString(serial) + "&webid=" + Uri.EscapeDataString(webid));
		}

		private string request(string query)
		{
			using (WebClient client = new WebClient())
			{
				client.Encoding = Encoding.UTF8;
				return client.DownloadString(ConfigurationManager.AppSettings["cert_url"] + "?" + query).Trim();
			}
		}
	}
}
