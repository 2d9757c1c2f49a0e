/*
 * Builds the application's main window in a fresh temporary working folder, wires it into a new
 * Unity container through UnityUtils.SetUp, and shows it so tests can drive it by clicking buttons
 * and reading list cells. External programs resolve to scripts in stubs/: FindStubs locates that
 * folder by walking up from the test binaries, and the static constructor puts it first on PATH.
 * Modal dialogs are answered from a Windows Forms timer whose ticks run inside the dialog's own
 * message loop. Current directory, PATH and the static container are process-wide, so parallel
 * tests are switched off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Unity;
using Updater.Manager.Classes;
using Updater.Manager.Interfaces;
using Updater.Manager.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updater.Manager.Tests
{
    /// <summary>
    /// The program put together as Program.Main does, shown, in a working folder of its own.
    /// </summary>
    public sealed class ProgramUnderTest : IDisposable
    {
        /// <summary>
        /// Static field initialisers run before the static constructor body, so Stubs is already
        /// found when PATH is built from it.
        /// </summary>
        public static readonly string Stubs = FindStubs();

        public readonly string WorkDir;
        public readonly MainView View;

        static ProgramUnderTest()
        {
            // Putting stubs/ first, with ':' as separator, makes any process started by bare name,
            // such as psexec, find the script there first.
            Environment.SetEnvironmentVariable("PATH", Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public ProgramUnderTest(string workDir = null)
        {
            WorkDir = workDir ?? NewWorkDir();
            // Relative paths used by the program resolve inside this folder from here on.
            Environment.CurrentDirectory = WorkDir;
            View = new MainView();
            // A new container per instance keeps registrations and resolved objects from one test
            // out of the next; it must be set before SetUp fills it.
            UnityUtils.Container = new UnityContainer();
            UnityUtils.SetUp(View);
            View.Show();
            // Pumps pending messages so handlers queued by Show run before the test goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// Addresses passed to StartPlayer, stopped one by one in Dispose.
        /// </summary>
        readonly List<string> players = new List<string>();

        /// <summary>
        /// Resolved from the container on each access, not cached here.
        /// </summary>
        public IController Controller => UnityUtils.Container.Resolve<IController>();

        public IPresenter Presenter => Controller.Presenter;

        public static string NewWorkDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "updater-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public string[] Column(int column)
        {
            // Gives the text of sub-item number column for every row, in list order.
            return View.IpList.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }

        public string Cell(string ip, int column)
        {
            // Single throws unless exactly one row carries that address.
            return View.IpList.Items.Cast<ListViewItem>().Single(item => item.SubItems[IpListColumns.IpAddress].Text == ip).SubItems[column].Text;
        }

        /// <summary>
        /// Starts a stand-in player, stopped again with the program.
        /// </summary>
        public void StartPlayer(string ip, string password, string packageId, string version, bool powershell = true)
        {
            // Recorded before the script runs, so Dispose still stops it if the start fails and
            // the assertion throws.
            players.Add(ip);
            RunStub("player", new[] { "start", ip, password, packageId, version }.Concat(powershell ? new string[0] : new[] { "--no-powershell" }).ToArray());
        }

        /// <summary>
        /// Puts a sample update package of package id SIGN into the updates folder of a working folder.
        /// </summary>
        public static void MakePackage(string workDir, string updateId, string targets, string stage, string version, bool powershell = false)
        {
            // Arguments are folder, id, "Full", description, targets, stage, "SIGN", version; the
            // flag here is added when powershell is true, the reverse of StartPlayer.
            RunStub("make-package", new[] { Path.Combine(workDir, Utilities.Utils.UpdatesPath), updateId, "Full", "Sample " + updateId, targets, stage, "SIGN", version }
                                    .Concat(powershell ? new[] { "--powershell" } : new string[0]).ToArray());
        }

        /// <summary>
        /// Clicks Select Update and chooses an update in its list.
        /// </summary>
        public List<string> SelectUpdate(string updateId)
        {
            // Only the first dialog gets the lambda; any later ones are closed with OK, and all
            // captions are returned.
            return Answering(() => View.SelectUpdateButton.PerformClick(), form =>
            {
                var list = All(form).OfType<Controls.UpdateFileListBox>().Single();
                // FindIndex gives -1 when no update has that id, which leaves nothing selected
                // before OK is clicked.
                list.SelectedIndex = list.Items.Cast<UpdateFile>().ToList().FindIndex(update => update.UpdateId == updateId);
                All(form).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            });
        }

        /// <summary>
        /// Types each address and clicks Add IP Address.
        /// </summary>
        public void Add(params string[] ips)
        {
            foreach (var ip in ips)
            {
                View.IpEdit.Text = ip;
                View.AddIpButton.PerformClick();
            }
        }

        public void Highlight(params string[] ips)
        {
            foreach (ListViewItem item in View.IpList.Items)
            {
                // Selects exactly the listed addresses and clears the selection of every other
                // row.
                item.Selected = ips.Contains(item.SubItems[IpListColumns.IpAddress].Text);
            }
        }

        /// <summary>
        /// Raises a control's event as the window would, through its protected On method.
        /// </summary>
        public static void Raise(object control, string onMethod, EventArgs args)
        {
            // GetMethod returns null when no non-public instance method takes exactly args' type,
            // and Invoke then throws NullReferenceException.
            control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                   .Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Runs action, answering each dialog that opens meanwhile; returns each dialog's caption and
        /// message. The default answer closes the dialog with OK.
        /// </summary>
        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, so it fires while action is blocked in
            // ShowDialog's modal loop.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList snapshots the forms because answering can close them; answered keeps
                    // a form from being recorded again while it is still closing.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !answered.Contains(f)).ToList())
                    {
                        answered.Add(form);
                        // Message boxes whose type has a non-public msgbox_text field add their
                        // text; other forms record only their caption.
                        var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        seen.Add(form.Text + (message != null ? ": " + message : string.Empty));
                        // Answers go by dialog order: with two answers, a third dialog gets OK.
                        var answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : Answer(DialogResult.OK);
                        answer(form);
                    }
                };
                timer.Start();
                action();
            }
            // The timer is disposed by now, so dialogs opened after action returns are not
            // answered.
            return seen;
        }

        public static Action<Form> Answer(DialogResult result)
        {
            // Setting DialogResult on a modal form ends its ShowDialog with that result.
            return form => form.DialogResult = result;
        }

        /// <summary>
        /// Types a path into a file dialog and clicks its Open or Save button.
        /// </summary>
        public static Action<Form> ChooseFile(string path)
        {
            return form =>
            {
                var controls = All(form).ToList();
                // The file name box is taken as the only control of exact type ComboBox in
                // DropDown style; Single throws if there are none or several.
                controls.OfType<ComboBox>().Single(combo => combo.DropDownStyle == ComboBoxStyle.DropDown && combo.GetType() == typeof(ComboBox)).Text = path;
                controls.OfType<Button>().Single(button => button.Text == "Open" || button.Text == "Save").PerformClick();
            };
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Yields every descendant depth-first, each parent before its children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        /// <summary>
        /// Runs a script of stubs/ and returns what it printed.
        /// </summary>
        public static string RunStub(string name, params string[] args)
        {
            // Each argument is wrapped in single quotes, so "Sample 7" reaches the script as one
            // argument.
            var startInfo = new ProcessStartInfo(Path.Combine(Stubs, name), string.Join(" ", args.Select(arg => "'" + arg + "'")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(startInfo))
            {
                // Reading all output before waiting keeps a full output pipe from stalling the
                // script and this wait.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit fails the test, naming the command and showing its output.
                Assert.True(process.ExitCode == 0, name + " " + string.Join(" ", args) + " failed: " + output);
                return output.Trim();
            }
        }

        public void Dispose()
        {
            // A test may already have closed the window, and closing it again would throw.
            if (!View.IsDisposed)
            {
                View.Close();
            }
            foreach (var ip in players)
            {
                RunStub("player", "stop", ip);
            }
        }

        static string FindStubs()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Past the file system root dir becomes null, and this loop then throws.
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "psexec")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "stubs");
        }
    }
}
