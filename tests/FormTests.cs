/*
 * Drives FrmMain forms through the Ui helper, with no serial device, and checks start-up, language
 * switching, the password gate, the Auto/Manual mode switch, BIN file import, log and record
 * export, and the close guard. Every read and change of a control goes through Ui.Do so it runs on
 * the form's thread. Message boxes and file dialogs that the form opens are read and answered
 * through Ui.Box and Ui.AnswerFile, in the order the form shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BMS_Upgrade.Tests
{
    /// <summary>The jobs that need no board.</summary>
    public class FormTests
    {
        /// <summary>
        /// Shorthand for Ui.Get, which these tests use both for controls and for private fields
        /// such as LoginUserType.
        /// </summary>
        static T C<T>(FrmMain form, string name) => Ui.Get<T>(form, name);

        [Fact]
        public void Start_ProgramOpensTheMainWindow()
        {
            // Ui.Started is the window opened as the program started, and its title carries the
            // tool version.
            Assert.Equal("BMS Upgrade V2.0.2", Ui.Do(() => Ui.Started.Text));
            Assert.True(Ui.Do(() => Ui.Started.Visible));
        }

        [Fact]
        public void Start_LanguageFollowsTheUiCulture()
        {
            // de-DE is neither Chinese nor English, yet it is expected to give English texts, so
            // any culture other than Chinese falls back to English.
            FrmMain chinese = Ui.NewForm("zh-CN");
            FrmMain english = Ui.NewForm("de-DE");
            Assert.Equal("升级", Ui.Do(() => C<Button>(chinese, "btnUpdate").Text));
            Assert.Equal("Upgrade", Ui.Do(() => C<Button>(english, "btnUpdate").Text));
        }

        [Fact]
        public void Language_BoxSwitchesTextsHeadersAndModeItems()
        {
            FrmMain form = Ui.NewForm();
            Ui.Do(() =>
            {
                // Manual is chosen before the language changes, so the test can check that the
                // chosen mode survives the mode items being rewritten in the other language.
                C<ComboBox>(form, "cmbMaunalModel").SelectedIndex = 1;
                C<ComboBox>(form, "cmbxLanguge").SelectedIndex = 0;
            });
            Assert.Equal("升级", Ui.Do(() => C<Button>(form, "btnUpdate").Text));
            Assert.Equal("序号", Ui.Do(() => C<DataGridView>(form, "dgvRecord").Columns[0].HeaderText));
            ComboBox mode = C<ComboBox>(form, "cmbMaunalModel");
            Assert.Equal(new object[] { "自动", "手动" }, Ui.Do(() => mode.Items.Cast<object>().ToArray()));
            Assert.Equal("手动", Ui.Do(() => mode.SelectedItem));
            // The BIN path box stays shown because Manual is still the selected mode.
            Assert.True(Ui.Do(() => C<TextBox>(form, "txtPath").Visible));

            Ui.Do(() => C<ComboBox>(form, "cmbxLanguge").SelectedIndex = 1);
            Assert.Equal("Upgrade", Ui.Do(() => C<Button>(form, "btnUpdate").Text));
            // Column 7 is the result column, the same eighth cell that SerialTests reads from each
            // record row.
            Assert.Equal("Result", Ui.Do(() => C<DataGridView>(form, "dgvRecord").Columns[7].HeaderText));
            Assert.Equal("Manual", Ui.Do(() => mode.SelectedItem));
        }

        [Fact]
        public void Password_EnablesTheControlsAndClears()
        {
            FrmMain form = Ui.NewForm();
            TextBox pwd = C<TextBox>(form, "txtPwd");
            // Reads the Enabled state of the three buttons and the log list in one UI-thread call,
            // in that order.
            Func<bool[]> enabled = () => Ui.Do(() => new[] { "btnUpdate", "btnExport", "btnMsgClear" }.Select(n => C<Button>(form, n).Enabled).Append(C<ListBox>(form, "lstbxMsg").Enabled).ToArray());

            Assert.All(enabled(), Assert.False);
            // Leading and trailing spaces and letter case are expected to be ignored, so this
            // padded, capitalised text still logs in as Custom.
            Ui.Do(() => pwd.Text = " Custom_Password ");
            Assert.All(enabled(), Assert.True);
            Assert.Equal(EnumObjs.UserType.Custom, Ui.Get<EnumObjs.UserType>(form, "LoginUserType"));
            // An upper-case form of the other password gives Superadmin.
            Ui.Do(() => pwd.Text = "ADMIN_PASSWORD");
            Assert.Equal(EnumObjs.UserType.Superadmin, Ui.Get<EnumObjs.UserType>(form, "LoginUserType"));
            // One extra character is no longer a match, so the user is logged out and the controls
            // are disabled again.
            Ui.Do(() => pwd.Text = "admin_password1");
            Assert.All(enabled(), Assert.False);
            Assert.Equal(EnumObjs.UserType.None, Ui.Get<EnumObjs.UserType>(form, "LoginUserType"));

            Ui.Do(() => pwd.Text = "custom_password");
            // The clear button empties the password box.
            Ui.Do(() => Ui.Call(form, "BtnPwdClear_Click", form, EventArgs.Empty));
            Assert.Equal("", Ui.Do(() => pwd.Text));
            Ui.Do(() => pwd.Text = "custom_password");
            // A double-click on the box also clears it, and with no password the controls go back
            // to disabled.
            Ui.Do(() => Ui.Call(form, "TxtPwd_MouseDoubleClick", pwd, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)));
            Assert.Equal("", Ui.Do(() => pwd.Text));
            Assert.All(enabled(), Assert.False);
        }

        [Fact]
        public void Mode_AutoHidesTheBinRowAndManualShowsIt()
        {
            FrmMain form = Ui.NewForm();
            ComboBox mode = C<ComboBox>(form, "cmbMaunalModel");
            // The label, path box and open button that make up the BIN file row.
            Func<bool[]> shown = () => Ui.Do(() => new[] { C<Control>(form, "lblBinFile"), C<Control>(form, "txtPath"), C<Control>(form, "btnFileOpen") }.Select(c => c.Visible).ToArray());
            Assert.All(shown(), Assert.False);
            Ui.Do(() => mode.SelectedIndex = 1);
            Assert.All(shown(), Assert.True);
            // A path is typed in so the test can see that switching back to Auto also empties it.
            Ui.Do(() => C<TextBox>(form, "txtPath").Text = "x");
            Ui.Do(() => mode.SelectedIndex = 0);
            Assert.All(shown(), Assert.False);
            Assert.Equal("", Ui.Do(() => C<TextBox>(form, "txtPath").Text));
        }

        [Fact]
        public void Import_RejectsEachFaultAndLoadsAGoodFile()
        {
            FrmMain form = Ui.NewForm();
            Ui.Do(() => C<ComboBox>(form, "cmbMaunalModel").SelectedIndex = 1);
            string dir = Ui.TempDir();
            // The first four files each break one rule in turn: a name one character shorter than
            // the rest, an unknown leading letter X, empty content and a .txt extension.
            File.WriteAllBytes(Path.Combine(dir, "GABCDEFGHI.bin"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(dir, "XABCDEFGHIJ.bin"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(dir, "GABCDEFGHIJ.bin"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dir, "PABCDEFGHIJ.txt"), new byte[] { 1 });
            // The valid file has a lower-case type letter, to check that the letter is read
            // without regard to case.
            string good = Path.Combine(dir, "pabcdefghij.bin");
            File.WriteAllBytes(good, new byte[] { 1, 2, 3 });

            Ui.Drop(form, Path.Combine(dir, "GABCDEFGHI.bin"));
            Assert.Equal("BIN filename length should not be less than 10", Ui.Box());
            Ui.Drop(form, Path.Combine(dir, "XABCDEFGHIJ.bin"));
            Assert.Equal("BIN file error", Ui.Box());
            Ui.Drop(form, Path.Combine(dir, "GABCDEFGHIJ.bin"));
            Assert.Equal("BIN file content is empty", Ui.Box());
            Ui.Drop(form, Path.Combine(dir, "PABCDEFGHIJ.txt"));
            Assert.Equal("Import failed, not bin file", Ui.Box());
            // None of the rejected drops fills in the path.
            Assert.Equal("", Ui.Do(() => C<TextBox>(form, "txtPath").Text));

            // A non-zero address is chosen first so the test can see the P import reset it.
            Ui.Do(() => C<ComboBox>(form, "cmbxAdr").SelectedIndex = 5);
            Ui.Click(form, "BtnFileOpen_Click");
            // Answers the open-file dialog that the button opened with the good file.
            Ui.AnswerFile(good);
            Assert.True(Ui.Until(() => Ui.Do(() => C<TextBox>(form, "txtPath").Text) == good, 10));
            Assert.Equal("Upgrade file loaded", Ui.Do(() => C<Label>(form, "lblPercent").Text));
            // The stored name is expected upper-case and without the extension, though the file
            // was chosen in lower case.
            Assert.Equal("PABCDEFGHIJ", Ui.Get<string>(form, "BinFileName"));
            // A P file is sent to address 0.
            Assert.Equal(0, Ui.Do(() => C<ComboBox>(form, "cmbxAdr").SelectedIndex));
        }

        [Fact]
        public void Log_ExportsToTextAndClears()
        {
            FrmMain form = Ui.NewForm();
            ListBox log = C<ListBox>(form, "lstbxMsg");
            // With an empty log the export reports failure before any save dialog appears.
            Ui.Click(form, "BtnExport_Click");
            Assert.Equal("Faild: no data found.", Ui.Box());

            Ui.Do(() => { log.Items.Add("first line"); log.Items.Add("second line"); });
            string path = Path.Combine(Ui.TempDir(), "log.txt");
            Ui.Click(form, "BtnExport_Click");
            Ui.AnswerFile(path);
            Assert.Equal("Export success.", Ui.Box());
            // Expected layout: a blank line, the tool title line, a blank line, the log lines in
            // order, then a blank line.
            Assert.Equal(new[] { "", "Tools:BMS Upgrade V2.0.2", "", "first line", "second line", "" }, File.ReadAllLines(path));

            Ui.Do(() => Ui.Call(form, "BtnMsgClear_Click", form, EventArgs.Empty));
            Assert.Equal(0, Ui.Do(() => log.Items.Count));
        }

        [Fact]
        public void Records_ExportAsTabSeparatedUnicode()
        {
            FrmMain form = Ui.NewForm();
            DataGridView grid = C<DataGridView>(form, "dgvRecord");
            // Adds a record row straight to the grid so the export can be checked without running
            // an upgrade.
            Ui.Do(() => form.uiMethod.AddDataInForm(grid, new[] { "0", "Manual", "2026-12-14 10:00:00", "PACK1", "BMS1", "", "NEWVER", "Success" }));
            string path = Path.Combine(Ui.TempDir(), "records.xls");
            Ui.Click(form, "BtnExportRecord_Click");
            Ui.AnswerFile(path);
            Assert.Equal("Save to Excel Success!", Ui.Box());

            // The export is read as UTF-16, with tab-separated cells.
            string[] lines = File.ReadAllLines(path, Encoding.Unicode);
            Assert.Equal("No\tMode\tTime\tPack_SN\tBms_SN\tPre_Up_Version\tUp_Version\tResult\tMark\t", lines[0]);
            // The first cell gets a leading apostrophe, the empty Mark cell is written as one
            // space, and each line ends with a tab, like the header.
            Assert.Equal("'0\tManual\t2026-12-14 10:00:00\tPACK1\tBMS1\t\tNEWVER\tSuccess\t \t", lines[1]);
        }

        [Fact]
        public void Close_IsRefusedWhileAnUpgradeRuns()
        {
            FrmMain form = Ui.NewForm();
            // Marks an upgrade as running without starting one.
            Ui.Set(form, "RuningType", EnumObjs.RuningType.Runing);
            // Close is queued with Ui.Later so this thread is free to read the refusal box that
            // Close opens.
            Ui.Later(() => form.Close());
            Assert.Equal("In the process of upgrading, \r\n      no exit is allowed.", Ui.Box());
            Assert.True(Ui.Do(() => form.Visible && !form.IsDisposed));
            // Clears the running state so the form can be closed later.
            Ui.Set(form, "RuningType", EnumObjs.RuningType.None);
        }
    }
}
