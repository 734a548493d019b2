/*
 * Helpers that put every test on a known footing and reach into the forms. The database is rebuilt
 * from office.sql with the sqlite3 tool, and the per-user licence registry tree is removed.
 * Reflection gives access to non-public fields and handlers, and Trial_main builds a main form
 * with the trial state stored. Start_server launches a Python server script and polls its port
 * before returning, so a test can talk to it at once. The assembly attribute turns off parallel
 * runs, because all tests share one database file, the registry and fixed ports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace selvalin.Tests
{
    // What the tests need: a fresh office.mdb, no stored licence state, the forms' own members, the stand-ins.
    static class Fixture
    {
        public static void Fresh_db()
        {
            // Works in the test output folder, where office.sql must lie. File.Delete does nothing
            // when no office.mdb is there, and WaitForExit makes the rebuild finish before the
            // test opens the file.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(folder, "office.mdb"));
            Process sqlite = Process.Start(new ProcessStartInfo("sqlite3", "office.mdb \".read office.sql\"") { WorkingDirectory = folder, UseShellExecute = false });
            sqlite.WaitForExit();
        }

        public static void Reset_licence()
        {
            // The false argument keeps the call from throwing when the key is absent, as on a
            // first run.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\selvalin", false);
        }

        public static T Field<T>(object form, string name)
        {
            // Looks through both public and non-public instance fields. A wrong name makes
            // GetField return null, so the call ends in a NullReferenceException rather than a
            // clear message.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Call(object form, string name, params object[] args)
        {
            // Only non-public instance methods are found. Tests pass two nulls as sender and event
            // args when the handler ignores them.
            form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        public static MAIN Trial_main(string user_num = "-1", string user_name = "")
        {
            // Stores the trial state first, which check_version later reads back as -2. The second
            // MAIN argument is true only for the default user number "-1".
            new SYSCHECK().regi_insert(new string[] { "", "-2" });
            return new MAIN(false, user_num == "-1", user_num, user_name);
        }

        // Starts a stand-in from stubs/servers and waits until it answers on its port.
        public static Process Start_server(string script, int port, string args = "")
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent folders until one holds stubs. TrimEnd drops a trailing slash so that
            // GetDirectoryName yields the parent rather than the same folder.
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
            {
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }
            // Standard output is redirected so a test can read what the server printed after it is
            // killed.
            Process server = Process.Start(new ProcessStartInfo("python3", Path.Combine(stubs, "stubs", "servers", script) + " " + args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Polls up to 50 times at 100 ms, about five seconds. If the port never answers, the
            // loop just ends and the process is returned anyway.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    new System.Net.Sockets.TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return server;
        }
    }
}
