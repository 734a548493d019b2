/*
 * Covers start-up: the trial choice in INPUTSERIAL, the main form's title and status bar, and the
 * licence state stored by SYSCHECK. It also covers per-user order rights, the database version
 * check and the messages for bad data files. Every test starts from a rebuilt office.mdb and an
 * empty licence key.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Xunit;

namespace selvalin.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Fixture.Fresh_db();
            Fixture.Reset_licence();
        }

        [Fact]
        public void Start_behind_the_trial_choice_shows_title_and_status_bar()
        {
            using (INPUTSERIAL serial = new INPUTSERIAL())
            {
                Fixture.Call(serial, "Button_trial_Click", null, null);
                // Choosing trial closes the serial form with OK.
                Assert.Equal(DialogResult.OK, serial.DialogResult);
            }
            // An update file that can't be copied over update.exe (a folder in the way) is logged in err.log.
            string log = Path.Combine(Application.StartupPath, "err.log");
            File.Delete(log);
            File.WriteAllText(Path.Combine(Application.StartupPath, "update1.exe"), "");
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "update.exe", "update1.exe"));
            try
            {
                using (MAIN main = new MAIN(false, true, "-1", ""))
                {
                    Assert.Equal("이지판매재고관리 10 라이트 체험판-", main.Text);
                    Assert.Equal("사업장명 : ", Fixture.Field<StatusBarPanel>(main, "Bar_office").Text);
                    Assert.Equal("사용자 : 관리자", Fixture.Field<StatusBarPanel>(main, "Bar_user").Text);
                }
                // Only the method name is matched, so the rest of the logged text can vary.
                Assert.Contains("System.IO.File.Copy", File.ReadAllText(log));
            }
            finally
            {
                File.Delete(Path.Combine(Application.StartupPath, "update1.exe"));
                // The recursive delete removes the folder with its entry, and this cleanup runs
                // even when an assertion failed.
                Directory.Delete(Path.Combine(Application.StartupPath, "update.exe"), true);
            }
        }

        [Fact]
        public void Licence_state_nothing_stored_trial_and_installers_minus_one()
        {
            SYSCHECK sys = new SYSCHECK();
            // Nothing stored reads as 0. A stored -1 reads back once, and the next check gives -2,
            // so the installer state lasts for a single check.
            Assert.Equal(0, sys.check_version());
            sys.regi_insert(new string[] { "", "-2" });
            Assert.Equal(-2, sys.check_version());
            sys.regi_insert(new string[] { "", "-1" });
            Assert.Equal(-1, sys.check_version());
            Assert.Equal(-2, sys.check_version());
        }

        [Fact]
        public void A_users_no_open_types_are_shown_and_their_order_buttons_disabled()
        {
            DBCONN db = new DBCONN(false);
            // User 2 lists two types in the last column, while user 0 lists none.
            db.Db_execute("INSERT INTO users VALUES (0, 'admin', '1', ''), (2, 'kim', '2', '매입,수금')");
            using (MAIN main = Fixture.Trial_main("2", "kim"))
            {
                // The listed types appear in brackets after the name. For kim, barButtonItem1
                // stays enabled and barButtonItem2 is disabled; admin, with an empty list, gets no
                // brackets and barButtonItem2 enabled.
                Assert.Equal("사용자 : kim(매입,수금)", Fixture.Field<StatusBarPanel>(main, "Bar_user").Text);
                Assert.True(Fixture.Field<BarButtonItem>(main, "barButtonItem1").Enabled);
                Assert.False(Fixture.Field<BarButtonItem>(main, "barButtonItem2").Enabled);
            }
            using (MAIN main = Fixture.Trial_main("0", "admin"))
            {
                Assert.Equal("사용자 : admin", Fixture.Field<StatusBarPanel>(main, "Bar_user").Text);
                Assert.True(Fixture.Field<BarButtonItem>(main, "barButtonItem2").Enabled);
            }
        }

        [Fact]
        public void Db_version_check_leaves_the_files_version()
        {
            DBCONN db = new DBCONN(false);
            Assert.True(db.Check_db_version());
            db.Db_execute("UPDATE config SET version = ?", "9.0");
            // A changed version makes the check return false, yet version keeps the file's value,
            // here 9.0.
            Assert.False(db.Check_db_version());
            Assert.Equal("9.0", db.version);
        }

        [Fact]
        public void Missing_and_invalid_data_files_are_refused_with_their_message()
        {
            // The path names a folder that does not exist, so Db_open and the message form both
            // see a missing file.
            string missing = DBCONN.folder + "\\none\\office.mdb";
            string invalid = Path.Combine(DBCONN.folder, "invalid.mdb");
            // The file exists but holds plain text, so opening fails for another reason than the
            // missing path. frmOffieMessage shows a separate message for each case.
            File.WriteAllText(invalid, "not a database, only text that is long enough to be read as a header");
            DBCONN db = new DBCONN(false);
            Assert.False(db.Db_open(missing));
            Assert.False(db.Db_open(invalid));
            using (frmOffieMessage message = new frmOffieMessage(missing))
            {
                Assert.Equal("자료 파일이 존재하지 않습니다.", Fixture.Field<LabelControl>(message, "lblState").Text);
            }
            using (frmOffieMessage message = new frmOffieMessage(invalid))
            {
                Assert.Equal("올바른 자료 파일이 아닙니다.", Fixture.Field<LabelControl>(message, "lblState").Text);
            }
        }
    }
}
