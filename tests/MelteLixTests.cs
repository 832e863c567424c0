/*
 * Opens the password and reminder dialogs on STA threads and drives them by setting control text
 * and raising protected event methods through reflection. It then checks their return values, the
 * label texts they show and what reaches the password file and StaticImpot.PU_PWD. User actions
 * are queued with WhenShown, so they run inside the dialog's modal loop, and the asserts run after
 * the dialog returns. Tests that touch the file wrap their work in WithPasswordFile, which starts
 * from no file and restores the file and PU_PWD afterwards, even when an assert fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MelteLix;
using PUBLIC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The password and reminder dialogs, shown the way the main program shows them and driven by
    /// their controls. They share the password file and StaticImpot.PU_PWD, so they run one at a time.
    /// </summary>
    [Collection("PasswordFile")]
    public class MelteLixTests
    {
        // Runs body on an STA thread of its own, the way a WinForms program runs.
        static void OnSta(Action body) { Sta.Run(body); }

        // What the user does once the dialog is on screen.
        static void WhenShown(Form f, Action user)
        {
            // Shown fires once the form is first displayed; BeginInvoke posts the actions so they
            // run on the dialog's own message loop after the handler returns. ShowDialog or
            // showDlg is therefore already blocking and returns once a click closes the form. The
            // handler has to be attached before the dialog is opened.
            f.Shown += (s, e) => f.BeginInvoke(user);
        }

        /// <summary>
        /// Searches every nested control by name. Single throws when no control or several carry
        /// the name, so a renamed control fails the test at once instead of being skipped.
        /// </summary>
        static Control Find(Form f, string name) { return f.Controls.Find(name, true).Single(); }

        static void Click(Form f, string name)
        {
            // OnClick is protected on Control, so it is reached by reflection. Raising it runs the
            // handlers attached to Click, for labels used as buttons as well, without a mouse or
            // focus.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Find(f, name), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Setting Text raises TextChanged but no key events, so key handlers are only reached by
        /// raising them directly, as the Enter case below does.
        /// </summary>
        static void Type(Form f, string name, string text) { Find(f, name).Text = text; }

        // Keeps the password file and the in-memory password as they were.
        static void WithPasswordFile(Action body)
        {
            // A missing file is remembered as null, so the finally block deletes whatever the test
            // created and writes nothing back.
            string saved = File.Exists(Paths.PwdPath) ? File.ReadAllText(Paths.PwdPath) : null;
            // PU_PWD is static and the dialogs change it, so its value is kept and restored as
            // well.
            string pwd = StaticImpot.PU_PWD;
            try
            {
                // Every body starts with no password file; File.Delete does not throw when the
                // file is absent.
                File.Delete(Paths.PwdPath);
                body();
            }
            finally
            {
                // Deleting before writing back makes sure a file created by the test does not
                // outlive it when there was none before.
                File.Delete(Paths.PwdPath);
                if (saved != null) File.WriteAllText(Paths.PwdPath, saved);
                StaticImpot.PU_PWD = pwd;
            }
        }

        /// <summary>
        /// Gives a test a stored password and address in the file, with the in-memory copy set to
        /// the same password so file and memory agree.
        /// </summary>
        static void StorePassword(string pwd, string email)
        {
            PU_XML.Insert(Paths.PwdPath, "DataSet", "PWD", pwd);
            PU_XML.Insert(Paths.PwdPath, "DataSet", "Email", email);
            StaticImpot.PU_PWD = pwd;
        }

        /// <summary>
        /// Reads from disk, so the asserts see what the dialogs wrote to the file and not only the
        /// in-memory copy.
        /// </summary>
        static string Stored(string child) { return PU_XML.ReadChild(Paths.PwdPath, "//DataSet", child, ""); }

        [Fact]
        public void SetPWD_SavesPasswordAndEmail_OnlyWhenBothEntriesMatch()
        {
            // Two different passwords must be refused with a message and no file written. The
            // second entry is then corrected, and the same click saves both the password and the
            // address.
            WithPasswordFile(() => OnSta(() =>
            {
                var frm = new SetPWD();
                frm.tagFlag = "reset";
                string refused = null;
                bool savedEarly = true;
                WhenShown(frm, () =>
                {
                    Type(frm, "textBox1", "pw-one");
                    Type(frm, "textBox2", "pw-two");
                    // The mail box is clicked before its text is set, as a user does; the Enter
                    // case below skips this click.
                    Click(frm, "textBox3");
                    Type(frm, "textBox3", "owner@mail.example");
                    Click(frm, "pU_Label4");
                    refused = Find(frm, "pU_Label6").Text;
                    // Checked between the two clicks: the refused click must not have created the
                    // password file.
                    savedEarly = File.Exists(Paths.PwdPath);
                    Type(frm, "textBox2", "pw-one");
                    Click(frm, "pU_Label4");
                });
                // showDlg returns only after the second, matching click closes the dialog, and 1
                // is the result expected for a saved password.
                Assert.Equal(1, frm.showDlg());
                Assert.Equal("两次密码不一样", refused);
                Assert.False(savedEarly);
                // The password is set in memory as well as written to the file.
                Assert.Equal("pw-one", StaticImpot.PU_PWD);
                Assert.Equal("pw-one", Stored("PWD"));
                Assert.Equal("owner@mail.example", Stored("Email"));

                // Enter with the hint still in the mail box saves the password, but no address
                var enter = new SetPWD();
                WhenShown(enter, () =>
                {
                    Type(enter, "textBox1", "pw-two");
                    Type(enter, "textBox2", "pw-two");
                    // Enter is raised as a KeyPress of a carriage return on the second password
                    // box, which saves without the button. The mail box keeps the text the dialog
                    // put there, and the stored Email is then expected to be empty.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(Find(enter, "textBox2"), new object[] { new KeyPressEventArgs('\r') });
                });
                Assert.Equal(1, enter.showDlg());
                Assert.Equal("pw-two", Stored("PWD"));
                Assert.Equal("", Stored("Email"));
            }));
        }

        [Fact]
        public void TTips_PassesOnlyTheRightPassword()
        {
            OnSta(() =>
            {
                // The first argument is the password the typed text is compared with; the two
                // others are left empty here.
                var frm = new TTips("exit-pw", "", "");
                string wrong = null;
                bool openAfterWrong = false;
                WhenShown(frm, () =>
                {
                    Type(frm, "textBox1", "guess");
                    Click(frm, "pU_Label4");
                    wrong = Find(frm, "pU_Label6").Text;
                    // A wrong password must leave the dialog open and usable, so Visible and
                    // IsDisposed are recorded before the retry.
                    openAfterWrong = frm.Visible && !frm.IsDisposed;
                    Type(frm, "textBox1", "exit-pw");
                    Click(frm, "pU_Label4");
                });
                frm.ShowDialog();
                Assert.Equal("密码错误", wrong);
                Assert.True(openAfterWrong);
                Assert.True(frm.IsPassed);
                // A form shown with ShowDialog is not disposed when it closes, so IsDisposed here
                // means the dialog disposes itself after the right password.
                Assert.True(frm.IsDisposed);

                // the right password typed, then cancelled: no exit
                var cancel = new TTips("exit-pw", "", "");
                WhenShown(cancel, () =>
                {
                    Type(cancel, "textBox1", "exit-pw");
                    // pU_Label5 cancels. Even with the right password in the box, IsPassed stays
                    // false.
                    Click(cancel, "pU_Label5");
                });
                cancel.ShowDialog();
                Assert.False(cancel.IsPassed);
            });
        }

        [Fact]
        public void ChangePWD_RefusesAWrongOldPassword_ThenSavesTheNewOne()
        {
            WithPasswordFile(() => OnSta(() =>
            {
                StorePassword("old-pw", "owner@mail.example");
                // StorePassword has already put old-pw both in the file and in PU_PWD before the
                // dialog opens.
                var frm = new ChangePWD(false);
                string refused = null, pwdAfterRefusal = null;
                WhenShown(frm, () =>
                {
                    Type(frm, "textBox1", "not-it");
                    Type(frm, "textBox2", "new-pw");
                    Type(frm, "textBox3", "new-pw");
                    Click(frm, "pU_Label4");
                    refused = Find(frm, "pU_Label6").Text;
                    // Read from disk between the clicks: the refused change must leave the stored
                    // password as it was.
                    pwdAfterRefusal = Stored("PWD");
                    Type(frm, "textBox1", "old-pw");
                    Click(frm, "pU_Label4");
                });
                frm.ShowDialog();
                Assert.Equal("原密码错误", refused);
                Assert.Equal("old-pw", pwdAfterRefusal);
                Assert.Equal("new-pw", StaticImpot.PU_PWD);
                Assert.Equal("new-pw", Stored("PWD"));
                // The address stored by StorePassword survives the password change.
                Assert.Equal("owner@mail.example", Stored("Email"));
            }));
        }

        [Fact]
        public void ChangeEmail_RefusesAMalformedAddress_ThenSavesTheNewOne()
        {
            WithPasswordFile(() => OnSta(() =>
            {
                StorePassword("pw", "old@mail.example");
                var frm = new ChangeEmail();
                string shown = null, refused = null, afterRefusal = null;
                WhenShown(frm, () =>
                {
                    // Read before anything is typed: the dialog fills its box with the stored
                    // Email when it opens.
                    shown = Find(frm, "textBox1").Text;
                    Type(frm, "textBox1", "not-an-address");
                    Click(frm, "pU_Label4");
                    refused = Find(frm, "pU_Label6").Text;
                    afterRefusal = Stored("Email");
                    Type(frm, "textBox1", "new@mail.example");
                    Click(frm, "pU_Label4");
                });
                frm.ShowDialog();
                Assert.Equal("old@mail.example", shown);
                Assert.Equal("邮箱格式不正确", refused);
                Assert.Equal("old@mail.example", afterRefusal);
                Assert.Equal("new@mail.example", Stored("Email"));
                Assert.Equal("pw", Stored("PWD"));
            }));
        }

        [Fact]
        public void SendSU_MailsTheStoredPasswordToTheStoredEmail()
        {
            // Sent mail is read back as .eml files from the folder named by STUB_MAIL_DIR, or from
            // a fixed folder under the temp path when the variable is unset or empty.
            string dir = Environment.GetEnvironmentVariable("STUB_MAIL_DIR");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "galnofen-mail");
            Directory.CreateDirectory(dir);
            // Eight random hex digits make the address unique to this run, so mail left in the
            // shared folder by earlier runs cannot match.
            string email = "owner" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@mail.example";
            // an address the mail server takes but the dialog's rule refuses (no dot after the @)
            string invalid = email.Replace("@mail.example", "@mail");
            string refused = null;
            WithPasswordFile(() => OnSta(() =>
            {
                // no valid e-mail stored: 发送 says so and sends nothing
                StorePassword("lost-pw", invalid);
                var none = new SendSU();
                // With no valid address the send click only shows a message, and pU_Label5 then
                // closes the dialog, so showDlg returns 0.
                WhenShown(none, () => { Click(none, "pU_Label4"); refused = Find(none, "pU_Label6").Text; Click(none, "pU_Label5"); });
                Assert.Equal(0, none.showDlg());

                // The file is removed first so the second dialog reads a file holding only the
                // valid address.
                File.Delete(Paths.PwdPath);
                StorePassword("lost-pw", email);
                var frm = new SendSU();
                WhenShown(frm, () => Click(frm, "pU_Label4"));
                Assert.Equal(1, frm.showDlg());
            }));
            // Mail is matched on its X-Envelope-To header, so only mail addressed to this run's
            // addresses is counted.
            Func<string, string[]> mailsTo = to => Directory.GetFiles(dir, "*.eml")
                .Where(f => File.ReadAllText(f).Contains("X-Envelope-To: <" + to + ">")).ToArray();
            // Collected after the dialogs have closed, so the finally block can delete this run's
            // mail whether or not the asserts pass.
            string[] mails = mailsTo(email);
            try
            {
                Assert.Equal("没有设置有效的邮箱", refused);
                Assert.Empty(mailsTo(invalid));
                Assert.Single(mails);
                Assert.Contains("lost-pw", MailBody(File.ReadAllText(mails[0])));
            }
            finally { foreach (string f in mails) File.Delete(f); }
        }

        // The body of a single-part mail, decoded when it is sent as base64.
        static string MailBody(string mail)
        {
            // Headers end at the first blank line (CRLF CRLF), and the body starts four characters
            // after it. A mail without one gives start -1, and Substring(0, -1) throws.
            int start = mail.IndexOf("\r\n\r\n");
            string body = mail.Substring(start + 4);
            // Only the header block is searched for base64, in any case. A base64 body has its
            // line breaks dropped and is decoded as UTF-8; any other body is returned as it
            // stands.
            if (mail.Substring(0, start).IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase) < 0)
                return body;
            return Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", "")));
        }

        [Fact]
        public void PICMES_ShutdownNotice_IsTrueOnlyWhenCancelled()
        {
            OnSta(() =>
            {
                // The same PICMES(4) is shown twice: showDlg gives true when pU_Label5 closes it
                // and false when pU_Label4 does.
                var cancel = new PICMES(4);
                WhenShown(cancel, () => Click(cancel, "pU_Label5"));
                Assert.True(cancel.showDlg());

                var confirm = new PICMES(4);
                WhenShown(confirm, () => Click(confirm, "pU_Label4"));
                Assert.False(confirm.showDlg());
            });
        }
    }
}
