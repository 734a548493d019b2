using System.Diagnostics;

namespace selvalin.CLASS
{
	/// 프로그램이 방화벽을 지나도록 netsh 에 허용 규칙을 요청한다.
	public class FireWall
	{
		public FireWall(string path)
		{
			ProcessStartInfo info = new ProcessStartInfo("netsh", "advfirewall firewall add rule name=\"selvalin\" dir=in action=allow program=\"" + path + "\\selvalin.exe\" enable=yes");
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			Process.Start(info);
		}
	}
}
