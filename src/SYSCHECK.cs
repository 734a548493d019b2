/*
 * Keeps the registration state as the strings serial and count under HKCU Software\selvalin, and
 * sets the IE browser emulation value for this executable. It also derives a 40-digit string from
 * the machine name.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace selvalin
{
	public class SYSCHECK
	{
		public int ins;

		private const string regi_path = "Software\\selvalin";

		/// 등록 상태: 저장된 것이 없으면 0, 있으면 저장된 수(체험판 -2), 설치 직후의 -1 은 한 번만 돌려주고 -2 로 둔다.
		public int check_version()
		{
			// CreateSubKey opens the key or creates it, so the first call on a new machine creates
			// it and reports 0.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regi_path))
			{
				object count = key.GetValue("count");
				if (count == null)
				{
					return 0;
				}

				// The stored string is parsed, e.g. "-2" gives -2; a value that is not a number
				// throws here.
				int state = Convert.ToInt32(count);
				if (state == -1)
				{
					key.SetValue("count", "-2");
				}
				return state;
			}
		}

		public void regi_insert(string[] regi)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regi_path))
			{
				key.SetValue("serial", regi[0]);
				key.SetValue("count", regi[1]);
			}
		}

		public void SetBrowserEmulationVersion()
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION"))
				{
					// The value is named after the executable's file name and set to the DWORD
					// 11001; any registry error is ignored.
					key.SetValue(Path.GetFileName(Application.ExecutablePath), 11001, RegistryValueKind.DWord);
				}
			}
			catch
			{
			}
		}

		/// 이 컴퓨터의 이름에서 얻은 40 자리 숫자
		public readonly string system_s5 = machine_digits();

		private static string machine_digits()
		{
			using (SHA1 sha1 = SHA1.Create())
			{
				StringBuilder digits = new StringBuilder();
				foreach (byte b in sha1.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)))
				{
					// Each of the 20 SHA-1 bytes is taken mod 100 and written as two digits, e.g.
					// 7 gives "07" and 255 gives "55", for 40 digits in all.
					digits.Append((b % 100).ToString("00"));
				}
				return digits.ToString();
			}
		}

		public string zion_runner(string str)
		{
			return str;
		}

		public string zion_runner2(string str)
		{
			return str;
		}
	}
}
