/*
 * Launches the Python board script as a child process on its own link path and a fresh temporary
 * image file, collects every line it prints, and lets tests wait for text in that output. The
 * constructor blocks until the script reports it is up, and Dispose kills the process and deletes
 * both files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BMS_Upgrade.Tests
{
    /// <summary>
    /// The stand-in board of stubs/board.py on a link path of its own, with what it printed.
    /// </summary>
    sealed class Board : IDisposable
    {
        public readonly string Link;
        public readonly string Image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".img");
        readonly Process process;
        readonly List<string> lines = new List<string>();

        public Board(int number, string options = "")
        {
            // Each board needs a distinct number, and SerialTests counts up from 40 for that.
            Link = "/dev/ttyUSB" + number;
            // The script is found four folders above the test output folder.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/board.py"));
            process = Process.Start(new ProcessStartInfo("python3", $"-u {script} --link {Link} --image {Image} {options}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Output arrives on another thread, so the list is changed and read under the same
            // lock, and the null that ends the stream is dropped.
            process.OutputDataReceived += (s, e) => { lock (lines) if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // Waits up to 10 seconds for the ready line; otherwise the test fails here and not at
            // the first port open.
            if (!Ui.Until(() => Lines.Any(l => l.StartsWith("board at")), 10)) throw new Exception("the board did not start");
        }

        public string[] Lines { get { lock (lines) return lines.ToArray(); } }

        /// <summary>
        /// Polls the output until any line contains the text or the time runs out.
        /// </summary>
        public bool Saw(string text, double seconds = 10) => Ui.Until(() => Lines.Any(l => l.Contains(text)), seconds);

        /// <summary>Stops the board answering; the port stays open.</summary>
        public void Pause() => Process.Start("kill", "-STOP " + process.Id).WaitForExit();

        public void Dispose()
        {
            // The process is killed and awaited before its link and image files are deleted.
            process.Kill();
            process.WaitForExit();
            File.Delete(Link);
            File.Delete(Image);
        }
    }
}
