/*
 * Checks licence registration and serial collection against Python server scripts started on fixed
 * local ports. A refused registration must show the form's own refusal text, make the server print
 * a line starting with refused, and leave the stored trial state at -2. The user key test rebuilds
 * the seed shown by ASIGNMENT from system_s5. The web id test takes serials through a temporary
 * store file: a known serial without a web id, the same serial after collection, and a serial
 * absent from the store.
 */
using System.Diagnostics;
using System.IO;
using DevExpress.XtraEditors;
using selvalin.CLASS.DB_CLASS;
using Xunit;

namespace selvalin.Tests
{
    public class RegistrationTests
    {
        public RegistrationTests()
        {
            Fixture.Fresh_db();
            Fixture.Reset_licence();
        }

        [Fact]
        public void Registration_is_refused_by_the_licence_server_and_the_state_stays()
        {
            new SYSCHECK().regi_insert(new string[] { "", "-2" });
            Process server = Fixture.Start_server("licence_server.py", 65510);
            try
            {
                using (ASIGNMENT asignment = new ASIGNMENT())
                {
                    Fixture.Field<TextEdit>(asignment, "s1").Text = "ABCDE";
                    Fixture.Field<TextEdit>(asignment, "s2").Text = "12345";
                    Fixture.Field<TextEdit>(asignment, "s3").Text = "FGHIJ";
                    Fixture.Field<TextEdit>(asignment, "s4").Text = "67890";
                    Fixture.Call(asignment, "button1_Click", null, null);
                    // m2 is the form's own message field, so the test follows its text rather than
                    // a fixed string.
                    Assert.Equal(Fixture.Field<string>(asignment, "m2"), Fixture.Field<LabelControl>(asignment, "l1").Text);
                }
            }
            finally
            {
                // Killing the server closes its output, so ReadToEnd below returns instead of
                // waiting.
                server.Kill();
            }
            Assert.StartsWith("refused", server.StandardOutput.ReadToEnd());
            Assert.Equal(-2, new SYSCHECK().check_version());
        }

        [Fact]
        public void User_key_takes_the_odd_or_even_digits_by_the_parity_of_the_first()
        {
            string digits = new SYSCHECK().system_s5;
            Assert.Matches("^[0-9]{40}$", digits);
            string expected = "";
            // If the first digit is even, indices 1, 3, …, 39 are taken; otherwise indices 0, 2,
            // …, 38. Either way the key has 20 digits, for example index 1 onward for a string
            // starting with 4.
            for (int i = (digits[0] - '0') % 2 == 0 ? 1 : 0; i < 40; i += 2)
            {
                expected += digits[i];
            }
            using (ASIGNMENT asignment = new ASIGNMENT())
            {
                Assert.Equal(expected, Fixture.Field<TextEdit>(asignment, "Textbox_seed").Text);
            }
        }

        [Fact]
        public void Web_id_is_asked_for_a_known_serial_without_one_and_collected()
        {
            string store = Path.GetTempFileName();
            // The store line holds a serial, a tab and an empty web id. The file path is handed to
            // the server script as its argument.
            File.WriteAllText(store, "ABCDE12345FGHIJ67890\t\n");
            Process server = Fixture.Start_server("userdb_server.py", 65511, store);
            try
            {
                DBCONN db = new DBCONN(false);
                // With the admin row built from office.sql, the check returns true. A known serial
                // lacking a web id and a serial absent from the store both return false, and only
                // the known one sets isShowWebId.
                Assert.True(new Serial_Key_Collect(db.GetAdminData()).checkCdKeyUserDB());

                db.Db_execute("UPDATE admin SET serial = ?", "ABCDE12345FGHIJ67890");
                Serial_Key_Collect known = new Serial_Key_Collect(db.GetAdminData());
                Assert.False(known.checkCdKeyUserDB());
                Assert.True(known.isShowWebId);
                // After the web id is collected for that serial, a fresh check on the same admin
                // row returns true.
                known.collect_webid_update("shopkim");
                Assert.True(new Serial_Key_Collect(db.GetAdminData()).checkCdKeyUserDB());

                db.Db_execute("UPDATE admin SET serial = ?", "ZZZZZ12345FGHIJ67890");
                Serial_Key_Collect unknown = new Serial_Key_Collect(db.GetAdminData());
                Assert.False(unknown.checkCdKeyUserDB());
                Assert.False(unknown.isShowWebId);
            }
            finally
            {
                server.Kill();
                File.Delete(store);
            }
        }
    }
}
