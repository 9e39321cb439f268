/*
 * Runs whole upgrades of FrmMain against the Python board script over a serial link, then checks
 * the image the board wrote, the record row, the log, the counters and the lines the board
 * printed. Each test starts a board on its own link number, readies a logged-in form on that link,
 * drops or picks a BIN file and presses Upgrade, then answers each message box in the order the
 * form shows them. Auto-mode tests write an .xls sheet with NPOI and a BIN file into the folders
 * the form reads, and remove what they wrote. The port tests also check rate changes, the light
 * flashing and the port list refresh.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BMS_Upgrade.Tests
{
    /// <summary>The jobs that talk to the stand-in board.</summary>
    public class SerialTests
    {
        /// <summary>
        /// Static and raised on every new board, so no two boards in a run share a link path.
        /// </summary>
        static int linkNumber = 40;
        // Auto mode reads the sheet from BIN under the current folder and the file it names from
        // BIN under the base folder, joined as the program joins them.
        static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory + "BIN";
        /// <summary>
        /// Computed on each use because the Auto tests point the current directory at a fresh
        /// temporary folder before writing sheets.
        /// </summary>
        static string SheetDir => Path.Combine(Environment.CurrentDirectory, "BIN");
        /// <summary>
        /// The confirmation that every file type except G and L is expected to show before sending.
        /// </summary>
        const string Ask = "The upgrade is ready. \r\nAre you sure you want to upgrade?";

        static T C<T>(FrmMain form, string name) => Ui.Get<T>(form, name);

        /// <summary>
        /// Takes the next link number for each board.
        /// </summary>
        static Board NewBoard(string options = "") => new Board(linkNumber++, options);

        /// <summary>A form as the user leaves it before pressing Upgrade: logged in, mode and port chosen.</summary>
        static FrmMain Ready(Board board, bool manual)
        {
            FrmMain form = Ui.NewForm();
            Ui.Do(() =>
            {
                // Logs in first, because the controls stay disabled until a password matches.
                C<TextBox>(form, "txtPwd").Text = "admin_password";
                C<ComboBox>(form, "cmbMaunalModel").SelectedIndex = manual ? 1 : 0;
                // The port is picked by its link path, and the assert below fails if the form's
                // port list does not hold it.
                C<ComboBox>(form, "cmbxPort").SelectedItem = board.Link;
            });
            Assert.Equal(board.Link, Ui.Do(() => C<ComboBox>(form, "cmbxPort").SelectedItem));
            return form;
        }

        static byte[] WriteBin(string path)
        {
            // 300 random bytes, so comparing the whole image catches any lost, added or reordered
            // byte.
            byte[] data = new byte[300];
            new Random().NextBytes(data);
            File.WriteAllBytes(path, data);
            return data;
        }

        /// <summary>Drops a new BIN file of that name on a Manual form and presses Upgrade.</summary>
        static byte[] UpgradeManual(FrmMain form, string fileName)
        {
            string path = Path.Combine(Ui.TempDir(), fileName);
            byte[] data = WriteBin(path);
            // Waits for the path box to show the file, which happens only once the import is
            // accepted.
            Ui.Drop(form, path);
            Assert.True(Ui.Until(() => Text(form, "txtPath") == path, 5));
            Ui.Click(form, "BtnUpdate_Click");
            return data;
        }

        static string[] Row(FrmMain form, int index = 0)
        {
            DataGridView grid = C<DataGridView>(form, "dgvRecord");
            // Rows are added from the upgrade's worker thread, so this waits up to 15 seconds for
            // the wanted row to appear.
            Assert.True(Ui.Until(() => Ui.Do(() => grid.Rows.Count) > index, 15), "no record row");
            // Concatenating with an empty string turns empty cells into empty strings instead of
            // null.
            return Ui.Do(() => grid.Rows[index].Cells.Cast<DataGridViewCell>().Select(c => c.Value + "").ToArray());
        }

        static string Text(FrmMain form, string name) => Ui.Do(() => C<Control>(form, name).Text);

        [Theory]
        [InlineData("G")]
        [InlineData("L")]
        [InlineData("M")]
        [InlineData("P")]
        [InlineData("R")]
        [InlineData("K")]
        public void Upgrade_Manual_SendsEachFileTypeWhole(string type)
        {
            // The board's name matches the file stem, so the file is accepted, and its serial
            // numbers should show up in the record row.
            using (Board board = NewBoard("--name ABCDEFGHIJ --bms-sn BMS42 --pack-sn PACK42"))
            {
                FrmMain form = Ready(board, true);
                byte[] data = UpgradeManual(form, type + "abcdefghij.bin");
                // G and L go straight to the result box; every other type shows the confirmation
                // first.
                if (type != "G" && type != "L") Assert.Equal(Ask, Ui.Box());
                Assert.Equal("Successful upgrade", Ui.Box());

                string[] row = Row(form);
                // Cells 3 to 7 are pack SN, BMS SN, previous version (empty in Manual mode), new
                // version and result, with the SNs and version padded to 20 characters.
                Assert.Equal(new[] { "PACK42".PadRight(20), "BMS42".PadRight(20), "", "ABCDEFGHIJ".PadRight(20), "Success" }, row.Skip(3).Take(5));
                Assert.Equal(data, File.ReadAllBytes(board.Image));
                Assert.Equal("1", Text(form, "lblSuccessNum"));
                // The board logs the ASCII C1 request only for G and K files.
                Assert.Equal(type == "G" || type == "K", board.Lines.Any(l => l.StartsWith("ASCII CID2 C1 to 1")));
                // After the upgrade the port is expected to close again, so the button goes back
                // to Open.
                Assert.True(Ui.Until(() => Text(form, "btnOpen") == "Open", 5));
            }
        }

        [Fact]
        public void Upgrade_Manual_RotatesTheRateAndKeepsTheOneThatAnswered()
        {
            // The board answers the bootloader only at 19200, so the form must try other rates
            // first.
            using (Board board = NewBoard("--name ABCDEFGHIJ --boot-baud 19200"))
            {
                FrmMain form = Ready(board, true);
                UpgradeManual(form, "MABCDEFGHIJ.bin");
                Assert.Equal(Ask, Ui.Box());
                Assert.Equal("Successful upgrade", Ui.Box());
                string[] log = Ui.Do(() => C<ListBox>(form, "lstbxMsg").Items.Cast<string>().ToArray());
                // The rates are tried in the order 9600, 57600, 19200, and the board logs one
                // not-understood frame for each of the two misses.
                Assert.Equal(new[] { "Change to baudRate 9600", "Change to baudRate 57600", "Change to baudRate 19200" }, log.Where(l => l.StartsWith("Change to baudRate")));
                Assert.Equal(2, board.Lines.Count(l => l.Contains("not understood")));
                Assert.Equal("Success", Row(form)[7]);

                // The next upgrade in the session starts at the rate that answered and is not asked again.
                byte[] data = UpgradeManual(form, "MABCDEFGHIJ.bin");
                Assert.Equal("Successful upgrade", Ui.Box());
                // The count stays at 2: the second upgrade starts at 19200 and asks no question,
                // since no Ask box is read before the result.
                Assert.Equal(2, board.Lines.Count(l => l.Contains("not understood")));
                Assert.Equal(data, File.ReadAllBytes(board.Image));
                Assert.Equal("2", Text(form, "lblSuccessNum"));
            }
        }

        [Fact]
        public void Upgrade_Manual_SilentBoardFails()
        {
            // The board answers only address 5, which this form does not use, so nothing it sends
            // gets a reply.
            using (Board board = NewBoard("--address 5"))
            {
                FrmMain form = Ready(board, true);
                UpgradeManual(form, "GABCDEFGHIJ.bin");
                // The no-response box comes first, then the general failure box.
                Assert.Equal("Failure: BMS does not respond correctly .", Ui.Box());
                Assert.Equal("Upgrade failure", Ui.Box());
                Assert.Equal("Fail", Row(form)[7]);
                Assert.Equal("1", Text(form, "lblFailNum"));
                // Five requests are expected before the form gives up, each one logged by the
                // board as not for its address.
                Assert.Equal(5, board.Lines.Count(l => l.Contains("not for this address")));
            }
        }

        [Theory]
        [InlineData("G")]
        [InlineData("P")]
        public void Upgrade_Manual_RefusedFileIsABinFileError(string type)
        {
            // The board's name differs from every file stem used here, so it refuses the file.
            using (Board board = NewBoard("--name OTHERNAME0"))
            {
                FrmMain form = Ready(board, true);
                UpgradeManual(form, type + "ABCDEFGHIJ.bin");
                Assert.Equal("BIN file error", Ui.Box());
                Assert.Equal("Upgrade failure", Ui.Box());
                Assert.Equal("Fail", Row(form)[7]);
                // The refusal comes before any boot command is sent.
                Assert.DoesNotContain(board.Lines, l => l.StartsWith("boot CMD"));
            }
        }

        [Fact]
        public void Upgrade_Manual_CancelledConfirmationExits()
        {
            using (Board board = NewBoard("--name ABCDEFGHIJ"))
            {
                FrmMain form = Ready(board, true);
                UpgradeManual(form, "RABCDEFGHIJ.bin");
                // Answers the confirmation with Cancel instead of OK.
                Assert.Equal(Ask, Ui.Box(DialogResult.Cancel));
                Assert.Equal("Cancel and quit upgrade", Ui.Box());
                Assert.True(Ui.Until(() => Text(form, "lblPercent") == "Exit", 10));
                Assert.Equal(0, Ui.Do(() => C<DataGridView>(form, "dgvRecord").Rows.Count));
                // The boot command 64 was exchanged before the confirmation, but cancelling sends
                // no data, so no image file exists and no record row is added.
                Assert.True(board.Saw("boot CMD 64, 0 data bytes -> AA 55 64 01 04"));
                Assert.False(File.Exists(board.Image));
            }
        }

        static void WriteSheet(string name, string upgradePath, params string[] versions)
        {
            // Writes into the current folder's BIN folder, where the form looks for its sheet.
            Directory.CreateDirectory(SheetDir);
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            string[] header = { "No", "SoftVer", "HardVer", "UpgradePath", "Remark" };
            // Row 0 is the header and rows 1 to n hold one version each; two versions give rows 0,
            // 1 and 2, with No set to "1" and "2".
            for (int i = 0; i <= versions.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                // Every data row gets the same upgrade path and the hardware version H1.
                string[] cells = i == 0 ? header : new[] { i + "", versions[i - 1], "H1", upgradePath, "" };
                for (int j = 0; j < cells.Length; j++) row.CreateCell(j).SetCellValue(cells[j]);
            }
            using (FileStream file = File.Create(Path.Combine(SheetDir, name))) book.Write(file);
        }

        [Fact]
        public void Upgrade_Auto_FindsTheFileForTheBoardsVersion()
        {
            // A fresh current folder, so the sheet folder holds only the sheets this test writes.
            Environment.CurrentDirectory = Ui.TempDir();
            using (Board board = NewBoard("--version OLDVERSION1 --name NEWVERSION --bms-sn BMS7 --pack-sn PACK7"))
            {
                try
                {
                    // The sheet is read again on each upgrade, so a change between two is used.
                    WriteSheet("list.xls", "GNEWVERSION.bin", "OTHER", "OLDVERSION1");
                    Directory.CreateDirectory(BinDir);
                    byte[] data = WriteBin(Path.Combine(BinDir, "PNEWVERSION.bin"));
                    FrmMain form = Ready(board, false);
                    Ui.Click(form, "BtnUpdate_Click");
                    // The prompt ends with the file name taken from the sheet, and answering No
                    // stops this attempt.
                    Assert.EndsWith("GNEWVERSION.bin Start Upgrade?", Ui.Box(DialogResult.No));
                    // Rewrites the sheet to name the P file that does exist.
                    WriteSheet("list.xls", "PNEWVERSION.bin", "OTHER", "OLDVERSION1");
                    Ui.Click(form, "BtnUpdate_Click");
                    Assert.EndsWith("PNEWVERSION.bin Start Upgrade?", Ui.Box(DialogResult.Yes));
                    Assert.Equal(Ask, Ui.Box());
                    Assert.Equal("Successful upgrade", Ui.Box());
                    string[] row = Row(form);
                    // Cells 1, 5, 6 and 7 are mode, the board's old version, the new version and
                    // result.
                    Assert.Equal(new[] { "Auto", "OLDVERSION1".PadRight(20), "NEWVERSION".PadRight(20), "Success" }, new[] { row[1], row[5], row[6], row[7] });
                    Assert.Equal(data, File.ReadAllBytes(board.Image));
                }
                finally
                {
                    // BinDir is the shared base folder, so it is removed even when an assert
                    // fails, leaving no file for later tests.
                    Directory.Delete(BinDir, true);
                }
            }
        }

        [Fact]
        public void Upgrade_Auto_SheetFaultsStopBeforeSending()
        {
            Environment.CurrentDirectory = Ui.TempDir();
            using (Board board = NewBoard("--version OLDVERSION1"))
            {
                // The sheet folder exists but is empty, so there is no sheet to load.
                Directory.CreateDirectory(SheetDir);
                FrmMain form = Ready(board, false);
                Ui.Click(form, "BtnUpdate_Click");
                Assert.Equal("Failed to load the Configuration File", Ui.Box());
                WriteSheet("one.xls", "PNEWVERSION.bin", "OTHER");
                WriteSheet("two.xls", "PNEWVERSION.bin", "OLDVERSION1");
                Ui.Click(form, "BtnUpdate_Click");
                // With two sheets present the form refuses before it looks up any version.
                Assert.Equal("There are more than two configuration files. Please delete redundant files before upgrade", Ui.Box());
                File.Delete(Path.Combine(SheetDir, "two.xls"));
                Ui.Click(form, "BtnUpdate_Click");
                // one.xls lists only OTHER, so the board's version is not found; the message shows
                // it padded to 20 characters inside the brackets.
                Assert.Equal("The software version 【" + "OLDVERSION1".PadRight(20) + "】 cannot be found in the configuration file", Ui.Box());
                // None of these faults gets as far as the jump command.
                Assert.DoesNotContain(board.Lines, l => l.Contains("jump"));
            }
        }

        [Fact]
        public void Upgrade_Auto_CorruptVersionReplyIsNotTaken()
        {
            FrmMain form = Ui.NewForm();
            // Builds an ASCII reply: a tilde, the body, the checksum text from form.ChkSum over
            // the body, and a carriage return.
            Func<string, byte[]> frame = body => Encoding.ASCII.GetBytes("~" + body + Encoding.ASCII.GetString(form.ChkSum(Encoding.ASCII.GetBytes(body), 0, body.Length)) + "\r");
            Func<byte[], string> read = datas =>
            {
                // The state is reset before every read, so a rejected frame cannot reuse an
                // earlier Success.
                form.manualRequest = RequestResult.Reqesting;
                form.analog = new AnalogInfo();
                form.EntityManualAnalysis(new ReEntity_Port { Cmd = 0xC1, Datas = datas });
                return form.manualRequest == RequestResult.Success ? form.analog.Version : null;
            };
            // The version padded to 20 characters, each written as two hex digits, making 40 hex
            // characters.
            string info = string.Concat("OLDVERSION1".PadRight(20).Select(c => ((int)c).ToString("X2")));
            byte[] changed = frame("250146006028" + info);
            // Changes one body character after the checksum was computed, so the checksum no
            // longer matches.
            changed[13] = (byte)'5';

            // The unchanged frame gives back the padded version.
            Assert.Equal("OLDVERSION1".PadRight(20), read(frame("250146006028" + info)));
            Assert.Null(read(changed));
            // Two extra hex digits beyond the expected length and a non-hex first character are
            // both rejected.
            Assert.Null(read(frame("250146006028" + info + "20")));
            Assert.Null(read(frame("250146006028G" + info.Substring(1))));
        }

        [Fact]
        public void Upgrade_Auto_SilentBoardGivesNoVersion()
        {
            using (Board board = NewBoard())
            {
                FrmMain form = Ready(board, false);
                // The paused board keeps its port present but never answers, so the version
                // request gets no reply.
                board.Pause();
                Ui.Click(form, "BtnUpdate_Click");
                Assert.Equal("Failed to obtain the software name,Please check whether the board communicates normally ", Ui.Box());
                // Presses the port button once more before the board is disposed.
                Ui.Do(() => Ui.Call(form, "BtnOpen_Click", form, EventArgs.Empty));
            }
        }

        [Fact]
        public void FlashLight_SendsZerosUntilStopped()
        {
            using (Board board = NewBoard())
            {
                FrmMain form = Ready(board, true);
                // Starting the flashing turns the button's text into Stop.
                Ui.Do(() => Ui.Call(form, "BtnFind_Click", form, EventArgs.Empty));
                Assert.Equal("Stop", Text(form, "btnFind"));
                Assert.True(board.Saw("light flashes (51 zero bytes)"));
                int first = board.Lines.Count(l => l.StartsWith("light flashes"));
                System.Threading.Thread.Sleep(1500);
                int flashes = board.Lines.Count(l => l.StartsWith("light flashes")) - first;
                // 6 to 11 flashes in 1.5 seconds means one flash every 136 to 250 ms.
                Assert.InRange(flashes, 6, 11);
                // Every flash is the same 51 zero bytes.
                Assert.All(board.Lines.Where(l => l.StartsWith("light flashes")), l => Assert.Equal("light flashes (51 zero bytes)", l));

                Ui.Do(() => Ui.Call(form, "BtnFind_Click", form, EventArgs.Empty));
                Assert.True(Ui.Until(() => Text(form, "btnFind") == "Flash light", 5));
                // After stopping, the board prints nothing more for half a second and the form's
                // port is closed.
                int stopped = board.Lines.Length;
                System.Threading.Thread.Sleep(500);
                Assert.Equal(stopped, board.Lines.Length);
                Assert.False(Ui.Get<SerialPort>(form, "serialPort1").IsOpen);
            }
        }

        [Fact]
        public void Port_ListsOpensLocksAndReportsErrors()
        {
            FrmMain form;
            SerialPort port;
            using (Board board = NewBoard())
            {
                form = Ready(board, true);
                port = Ui.Get<SerialPort>(form, "serialPort1");
                // A non-default rate is chosen before opening, so the test can see it reach the
                // port.
                Ui.Do(() => C<ComboBox>(form, "cmbxBaudRate").SelectedItem = "19200");
                Ui.Do(() => Ui.Call(form, "BtnOpen_Click", form, EventArgs.Empty));
                Assert.Equal("Close", Text(form, "btnOpen"));
                Assert.True(port.IsOpen);
                Assert.Equal(board.Link, port.PortName);
                Assert.Equal(19200, port.BaudRate);
                // The port, rate and address boxes are all locked while the port is open.
                Assert.False(Ui.Do(() => C<ComboBox>(form, "cmbxPort").Enabled || C<ComboBox>(form, "cmbxBaudRate").Enabled || C<ComboBox>(form, "cmbxAdr").Enabled));

                // A device plugged in while the port is open leaves the list alone.
                using (Board plugged = NewBoard())
                {
                    // Sends 0x219 with 0x8004, the Windows device-change message with its
                    // device-arrival code, as if a device had been plugged in.
                    Ui.Do(() => Ui.Call(form, "DefWndProc", Message.Create(form.Handle, 0x219, (IntPtr)0x8004, IntPtr.Zero)));
                    Assert.DoesNotContain(plugged.Link, Ui.Do(() => C<ComboBox>(form, "cmbxPort").Items.Cast<string>().ToArray()));
                    Ui.Do(() => Ui.Call(form, "BtnOpen_Click", form, EventArgs.Empty));
                    Assert.Equal("Open", Text(form, "btnOpen"));
                    Assert.False(port.IsOpen);
                    Assert.True(Ui.Do(() => C<ComboBox>(form, "cmbxPort").Enabled));
                    // With the port closed, the same message refreshes the list and the new link
                    // appears.
                    Ui.Do(() => Ui.Call(form, "DefWndProc", Message.Create(form.Handle, 0x219, (IntPtr)0x8004, IntPtr.Zero)));
                    Assert.Contains(plugged.Link, Ui.Do(() => C<ComboBox>(form, "cmbxPort").Items.Cast<string>().ToArray()));
                    // Reselects the first board, since the refresh may change the selection.
                    Ui.Do(() => C<ComboBox>(form, "cmbxPort").SelectedItem = board.Link);
                }
            }
            // The board is gone but still chosen: opening fails and says why.
            Ui.Click(form, "BtnOpen_Click");
            Assert.NotEmpty(Ui.Box());
            Assert.Equal("Open", Text(form, "btnOpen"));
            Assert.False(port.IsOpen);
        }
    }
}
