/*
 * Runs the jobs that contact players against players started with StartPlayer on 127.0.0.x
 * addresses: checks, package IDs, updates, log fetches, component versions and the update monitor.
 * Packages are built with MakePackage in a fresh work directory before the program starts on it.
 * Each test then follows one order: start players, add their addresses, select an update, check
 * the players, then update or fetch. Firewall makes a host unreachable to ping and is undone in
 * finally blocks. Status changes during an update are caught through the list's DrawSubItem.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using CommonTools;
using ICSharpCode.SharpZipLib.Zip;
using Unity;
using Updater.Manager.Classes;
using Updater.Manager.Views;
using Updater.Manager.Xml;
using Updater.Utilities;
using Xunit;
using static Updater.Manager.Tests.ProgramUnderTest;

namespace Updater.Manager.Tests
{
    /// <summary>
    /// The jobs that reach stand-in players (stubs/player, stubs/psexec) on loopback addresses.
    /// </summary>
    public class PlayerJobTests
    {
        /// <summary>
        /// Inserts (-I) or deletes (-D) an iptables rule that drops ICMP echo requests to one
        /// address, so pings to it time out. Deleting needs the same address that was blocked,
        /// because -D removes only the rule with that exact spec.
        /// </summary>
        static void Firewall(string ip, bool block)
        {
            Process.Start("iptables", (block ? "-I" : "-D") + " INPUT -d " + ip + " -p icmp --icmp-type echo-request -j DROP").WaitForExit();
        }

        /// <summary>
        /// Starts the program over one update package with players of package SIGN 2.1 (or OTHER 1.0
        /// where named) at the given addresses, all added with the first alias.
        /// </summary>
        static ProgramUnderTest UpdateProgram(string stage, params string[] ips)
        {
            var workDir = NewWorkDir();
            MakePackage(workDir, "U" + ips[0].Split('.')[3], "SIGN", stage, "2.2");
            var program = new ProgramUnderTest(workDir);
            foreach (var ip in ips)
            {
                program.StartPlayer(ip, program.Presenter.AdminPassword, "SIGN", "2.1");
            }
            program.Add(ips);
            program.SelectUpdate("U" + ips[0].Split('.')[3]);
            // Players are checked before returning, so the caller can go straight to Update
            // Players.
            program.View.CheckPlayersButton.PerformClick();
            return program;
        }

        /// <summary>
        /// Clicks Update Players and returns the summary message and every update status painted.
        /// </summary>
        static List<string> Update(ProgramUnderTest program, List<string> statuses)
        {
            // Records the status text each time that column is drawn, skipping a repeat of the
            // last one recorded. statuses thus lists the statuses in the order they were painted.
            program.View.IpList.DrawSubItem += (sender, e) =>
            {
                if (e.ColumnIndex == IpListColumns.UpdateStatus && statuses.LastOrDefault() != e.SubItem.Text)
                {
                    statuses.Add(e.SubItem.Text);
                }
            };
            // Returns the messages Answering collects during the update, such as the completion
            // summary.
            return Answering(() => program.View.UpdateButton.PerformClick());
        }

        [Fact]
        public void CheckTargetPlayersShowsPingPackageIdPowershellAndVerdict()
        {
            var workDir = NewWorkDir();
            MakePackage(workDir, "U21", "SIGN", "ResultVersion", "2.2");
            // U22 has an empty target and needs PowerShell; U21 targets SIGN.
            MakePackage(workDir, "U22", string.Empty, "ResultVersion", "2.2", powershell: true);
            using (var program = new ProgramUnderTest(workDir))
            {
                var password = program.Presenter.AdminPassword;
                program.StartPlayer("127.0.0.21", password, "SIGN", "2.1");
                program.StartPlayer("127.0.0.22", password, "OTHER", "1.0");
                program.StartPlayer("127.0.0.23", password, "SIGN", "2.1");
                // .26 runs without PowerShell. .25 has no player and is blocked from ping below.
                // .23 is added under the second alias although its player has the first alias's
                // password.
                program.StartPlayer("127.0.0.26", password, "SIGN", "2.1", powershell: false);
                program.Add("127.0.0.21", "127.0.0.22", "127.0.0.25", "127.0.0.26");
                program.View.PasswordCombo.SelectedIndex = 1;
                program.Add("127.0.0.23");
                program.View.PasswordCombo.SelectedIndex = 0;
                program.SelectUpdate("U21");
                Assert.Equal("U21", program.View.UpdateIdLabel.Text);
                Assert.Equal("SIGN", program.View.TargetLabel.Text);
                Firewall("127.0.0.25", true);
                try
                {
                    program.View.CheckPlayersButton.PerformClick();
                }
                finally
                {
                    Firewall("127.0.0.25", false);
                }

                // Rows stay in the order added (.21, .22, .25, .26, .23). The blocked .25 times
                // out and gets blank package ID and status. .26 is SIGN 2.1 and ready under U21,
                // which needs no PowerShell. .23 reads Cannot Init and needs a manual init.
                Assert.Equal(new[] { "Success", "Success", "TimedOut", "Success", "Success" }, program.Column(IpListColumns.PingStatus));
                Assert.Equal(new[] { "SIGN 2.1", "OTHER 1.0", string.Empty, "SIGN 2.1", "Cannot Init" }, program.Column(IpListColumns.PackageId));
                Assert.Equal(new[] { "Ready to be updated", "Incompatible Player Type", string.Empty, "Ready to be updated", "ManualInit required" },
                             program.Column(IpListColumns.UpdateStatus));
                // Update is enabled because at least one row is ready.
                Assert.True(program.View.UpdateButton.Enabled);

                program.SelectUpdate("U22");
                Assert.Equal("U22", program.View.UpdateIdLabel.Text);
                program.Highlight("127.0.0.25");
                program.View.DeleteIpButton.PerformClick();
                program.View.CheckPlayersButton.PerformClick();
                // With .25 deleted, under U22 the rows without PowerShell report that, and the
                // others report that no target package is specified. With no ready row, Update
                // stays disabled.
                Assert.Equal(new[] { "No target package specified", "No target package specified", "Powershell not installed", "Powershell not installed" },
                             program.Column(IpListColumns.UpdateStatus));
                Assert.False(program.View.UpdateButton.Enabled);

                // Reading package IDs again gives the same IDs and clears every status.
                program.View.GetPackageIds2Button.PerformClick();
                Assert.Equal(new[] { "SIGN 2.1", "OTHER 1.0", "SIGN 2.1", "Cannot Init" }, program.Column(IpListColumns.PackageId));
                Assert.All(program.Column(IpListColumns.UpdateStatus), status => Assert.Equal(string.Empty, status));
            }
        }

        [Fact]
        public void TargetPackageIdsMatchByPrefixBlankOrAny()
        {
            var workDir = NewWorkDir();
            // Targets are given comma-separated: "OTH" matches OTHER 1.0 as a prefix but not SIGN
            // 2.1, and BLANK matches a player whose version file has an empty System element.
            MakePackage(workDir, "U41", "OTH, BLANK", "ResultVersion", "2.2");
            MakePackage(workDir, "U42", "ANY", "ResultVersion", "2.2");
            using (var program = new ProgramUnderTest(workDir))
            {
                program.StartPlayer("127.0.0.41", program.Presenter.AdminPassword, "SIGN", "2.1");
                program.StartPlayer("127.0.0.42", program.Presenter.AdminPassword, "OTHER", "1.0");
                program.StartPlayer("127.0.0.43", program.Presenter.AdminPassword, "SIGN", "2.1");
                // Overwrites the .43 player's version file under PLAYERS_DIR, or
                // /tmp/updater-players when that variable is unset, so that player reports no
                // package ID.
                File.WriteAllText(Path.Combine(System.Environment.GetEnvironmentVariable("PLAYERS_DIR") ?? "/tmp/updater-players", "127.0.0.43", "C/Data/VersionInfo.xml"), "<VersionInfo><System/></VersionInfo>");
                program.Add("127.0.0.41", "127.0.0.42", "127.0.0.43");
                program.SelectUpdate("U41");
                program.View.CheckPlayersButton.PerformClick();
                Assert.Equal(new[] { "Incompatible Player Type", "Ready to be updated", "Ready to be updated" }, program.Column(IpListColumns.UpdateStatus));

                program.SelectUpdate("U42");
                program.View.CheckPlayersButton.PerformClick();
                Assert.All(program.Column(IpListColumns.UpdateStatus), status => Assert.Equal("Ready to be updated", status));
            }
        }

        [Fact]
        public void GetPackageIdsOffersTheIdsToThePackageIdFilter()
        {
            using (var program = new ProgramUnderTest())
            {
                program.StartPlayer("127.0.0.21", program.Presenter.AdminPassword, "SIGN", "2.1");
                program.StartPlayer("127.0.0.22", program.Presenter.AdminPassword, "OTHER", "1.0");
                program.Add("127.0.0.21", "127.0.0.22");
                program.View.MainPages.SelectedTab = program.View.ImportIpAddressesPage;
                program.View.GetPackageIdsButton.PerformClick();

                // The filter is offered the IDs read, sorted; index 1 is "SIGN 2.1", which keeps
                // only .21.
                Assert.Equal(new[] { "OTHER 1.0", "SIGN 2.1" }, program.View.PackageIdFilterCombo.Items.Cast<string>());
                program.View.PackageIdFilterCombo.SelectedIndex = 1;
                Assert.Equal(new[] { "127.0.0.21" }, program.Column(IpListColumns.IpAddress));
            }
        }

        [Fact]
        public void UpdatePlayersWithAResultVersionUpdateLeavesOutAFailedUpload()
        {
            using (var program = UpdateProgram("ResultVersion", "127.0.0.31", "127.0.0.32"))
            {
                // .32 is stopped after the check, so its upload fails. The summary counts 2
                // updates carried out, 1 succeeded and 0 failed, so that failure counts as
                // neither. The message's \r\n is replaced with the platform newline before
                // comparing.
                RunStub("player", "stop", "127.0.0.32");
                var statuses = new List<string>();
                var messages = Update(program, statuses);

                Assert.Equal(new[] { "Update complete: 2 updates were carried out,\r\nof which 1 succeeded\r\nand 0 failed.".Replace("\r\n", System.Environment.NewLine) }, messages);
                Assert.Equal("Success", program.Cell("127.0.0.31", IpListColumns.UpdateStatus));
                // A successful update moves the row's package ID to the package version, 2.2.
                Assert.Equal("SIGN 2.2", program.Cell("127.0.0.31", IpListColumns.PackageId));
                Assert.StartsWith("Initial File Transfer Failed: ", program.Cell("127.0.0.32", IpListColumns.UpdateStatus));
                Assert.Contains("Updating", statuses);
                // The alias combo keeps one item per Options admin password after the update.
                // Update is then disabled and Check Players enabled again.
                Assert.Equal(new Options().AdminPasswords.Count, program.View.PasswordCombo.Items.Count);
                Assert.False(program.View.UpdateButton.Enabled);
                Assert.True(program.View.CheckPlayersButton.Enabled);
            }
        }

        [Fact]
        public void UpdatePlayersWithARebootUpdateWaitsForTheRebootAndTheApplications()
        {
            using (var program = UpdateProgram(string.Empty, "127.0.0.33"))
            {
                var statuses = new List<string>();
                var messages = Update(program, statuses);

                Assert.StartsWith("Update complete: 1 updates were carried out,", messages.Single());
                Assert.Contains("all of which succeeded.", messages.Single());
                // Each status is cut at its first full stop and trimmed, and repeats are dropped.
                // The stages from Updating onward must be Updating, Rebooting, Starting
                // Applications and Success.
                var stages = statuses.Select(status => status.Split('.')[0].Trim()).Distinct().ToList();
                Assert.Equal(new[] { "Updating", "Rebooting", "Starting Applications", "Success" }, stages.SkipWhile(stage => stage != "Updating"));
                Assert.Equal("SIGN 2.2", program.Cell("127.0.0.33", IpListColumns.PackageId));
            }
        }

        [Fact]
        public void UpdatePlayersWithATimedUpdateSucceedsAfterAMinute()
        {
            using (var program = UpdateProgram("Timed", "127.0.0.34"))
            {
                var statuses = new List<string>();
                var watch = Stopwatch.StartNew();
                Update(program, statuses);

                // A timed update takes longer than 60 seconds before it reports Success.
                Assert.True(watch.Elapsed.TotalSeconds > 60);
                Assert.Equal("Success", program.Cell("127.0.0.34", IpListColumns.UpdateStatus));
                Assert.Contains("Updating", statuses);
            }
        }

        /// <summary>
        /// The files of a package's Files/ folder by the Windows path they get on the player, with their bytes.
        /// </summary>
        static Dictionary<string, byte[]> PackageFiles(string workDir, string updateId)
        {
            // Opens U{id}.exe in the Updates folder as a zip archive and keeps the file entries
            // under Files/. Each key is a C:\ path with backslashes, so "Files/Data/App.exe"
            // becomes C:\Data\App.exe; the bytes are read using the entry's Size.
            using (var zip = new ZipFile(Path.Combine(workDir, Utils.UpdatesPath, updateId + ".exe")))
            {
                return zip.Cast<ZipEntry>().Where(entry => entry.IsFile && entry.Name.StartsWith("Files/"))
                          .ToDictionary(entry => @"C:\" + entry.Name.Substring("Files/".Length).Replace('/', '\\'),
                                        entry => new BinaryReader(zip.GetInputStream(entry)).ReadBytes((int)entry.Size));
            }
        }

        /// <summary>
        /// Each item of a fetched log as its attribute values but the ID, space-separated.
        /// </summary>
        static string[] LogItems(string updateId, string ip)
        {
            // Joins an item's attributes in document order, leaving out ID. Type="Message"
            // Message="File has changed" File="C:\x" gives "Message File has changed C:\x".
            return XDocument.Parse(File.ReadAllText(Utils.LogPath(updateId, ip))).Descendants("Item")
                            .Select(item => string.Join(" ", item.Attributes().Where(attribute => attribute.Name != "ID").Select(attribute => attribute.Value)))
                            .ToArray();
        }

        [Fact]
        public void GetLogFilesFetchesWhatEachUpdateDidToThePlayer()
        {
            using (var program = UpdateProgram("ResultVersion", "127.0.0.35"))
            {
                // U35B, version 2.3, is built after the program starts and is selected later, for
                // the second update of the same player.
                MakePackage(program.WorkDir, "U35B", "SIGN", "ResultVersion", "2.3");
                Update(program, new List<string>());
                program.View.GetLogFilesButton.PerformClick();
                Assert.Equal(Utils.LogPath("U35", "127.0.0.35"), program.Cell("127.0.0.35", IpListColumns.Log));
                var first = PackageFiles(program.WorkDir, "U35");
                // The first update reports every package file as changed, followed by one version
                // assertion, 2.2 against 2.2, True.
                Assert.Equal(first.Keys.Select(file => "Message File has changed " + file).Concat(new[] { "Assertion 2.2 2.2 True" }),
                             LogItems("U35", "127.0.0.35"));

                program.SelectUpdate("U35B");
                program.View.CheckPlayersButton.PerformClick();
                Update(program, new List<string>());
                program.View.GetLogFilesButton.PerformClick();
                var second = PackageFiles(program.WorkDir, "U35B");
                // In the second log, a file counts as unchanged when its bytes equal those in U35.
                // At least one such file must exist, so that comparison is actually used.
                var expected = second.Select(file => "Message " + (first[file.Key].SequenceEqual(file.Value) ? "File is unchanged " : "File has changed ") + file.Key);
                Assert.Equal(expected.Concat(new[] { "Assertion 2.3 2.3 True" }), LogItems("U35B", "127.0.0.35"));
                Assert.Contains(expected, item => item.Contains("File is unchanged"));
            }
        }

        [Fact]
        public void TheLogWindowShowsEachFilterOfALog()
        {
            var workDir = NewWorkDir();
            MakePackage(workDir, "U39", "SIGN", "ResultVersion", "2.2");
            using (var program = new ProgramUnderTest(workDir))
            {
                program.Add("127.0.0.39");
                // The log is written straight to LogPath with no update run, so the window shows
                // exactly these six steps.
                Directory.CreateDirectory(Utils.LogPath());
                File.WriteAllText(Utils.LogPath("U39", "127.0.0.39"), @"<UpdateLog UpdateID=""U39"">
  <Step Name=""Copy files""><Item ID=""1"" Type=""Message"" Message=""File has changed"" File=""C:\Data\App\App.exe""/></Step>
  <Step Name=""Copy files""><Item ID=""2"" Type=""Message"" Message=""File is unchanged"" File=""C:\Data\App\App.dll""/></Step>
  <Step Name=""Check version""><Item ID=""3"" Type=""Assertion"" Expected=""2.2"" Actual=""@value=2.2"" Result=""True""/></Step>
  <Step Name=""Check settings""><Item ID=""4"" Type=""Assertion"" Expected=""port=80@host"" Actual=""port=60@host"" Result=""True""/></Step>
  <Step Name=""Check service""><Item ID=""5"" Type=""Assertion"" Expected=""True"" Actual=""False"" Result=""False""/></Step>
  <Step Name=""Restart service""><Item ID=""6"" Type=""Exception"" Message=""Service did not start.""/></Step>
</UpdateLog>");
                program.SelectUpdate("U39");

                var views = new Dictionary<string, string>();
                var bounds = program.View.IpList.Items[0].SubItems[IpListColumns.Log].Bounds;
                program.View.IpList.Refresh();
                // The click lands 5 pixels inside the first row's Log cell and opens the log
                // window. The callback clicks every filter check box in turn and records the
                // browser's top elements.
                Answering(() => Raise(program.View.IpList, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 5, bounds.Y + 5, 0)), form =>
                {
                    foreach (var filter in All(form).OfType<CheckBox>())
                    {
                        Raise(filter, "OnClick", System.EventArgs.Empty);
                        var document = All(form).OfType<XmlBrowser>().Single().XmlDocument.DocumentElement;
                        // Each element is recorded as its Name attribute followed by its tag: a
                        // step named "Copy files" gives "Copy filesStep", and a group element with
                        // no Name gives just its tag, such as "Exceptions".
                        views[filter.Name] = string.Join(",", document.ChildNodes.Cast<XmlElement>().Select(node => node.GetAttribute("Name") + node.Name));
                    }
                    form.Close();
                });

                Assert.Equal("Copy filesStep,Copy filesStep,Check versionStep,Check settingsStep,Check serviceStep,Restart serviceStep", views["EntireLogButton"]);
                Assert.Equal("Exceptions,Restart serviceStep", views["ExceptionsButton"]);
                // Check settings counts as an Expected failure because its Expected and Actual
                // differ, even though its Result is True. Check version, with Actual "@value=2.2"
                // against 2.2, does not count. Only Check service has Result False.
                Assert.Equal("ExpectedAssertionFailures,Check settingsStep,Check serviceStep", views["ExpectedFailuresButton"]);
                Assert.Equal("IsTrueAssertionFailures,Check serviceStep", views["IsTrueFailuresButton"]);
                Assert.Equal("ChangedFiles,Copy filesStep", views["ChangedFilesButton"]);
                Assert.Equal("UnchangedFiles,Copy filesStep", views["UnchangedFilesButton"]);
            }
        }

        [Fact]
        public void ComponentVersionsListsTheUpdateFilesAndCopiesAllOrExecutableDetails()
        {
            var workDir = NewWorkDir();
            MakePackage(workDir, "U36", "SIGN", "ResultVersion", "2.2");
            // Also builds U36 in the temp directory with --files set to Utils.AppPath(). The
            // finally block deletes the Updates folder under AppPath.
            RunStub("make-package", Path.GetTempPath(), "U36", "Full", "Sample U36", "SIGN", "ResultVersion", "SIGN", "2.2", "--files", Utils.AppPath());
            try
            {
                using (var program = new ProgramUnderTest(workDir))
                {
                    program.SelectUpdate("U36");
                    string[] rows = null;
                    var copied = new Dictionary<string, string>();
                    Answering(() => program.Controller.DisplayComponentVersions(), form =>
                    {
                        // Trimming removes the indent the tree list gives child rows. The row's
                        // second column follows the file name, so "Client " and "Server " are top
                        // rows with an empty second column.
                        rows = All(form).OfType<TreeListView>().Single().Items.Cast<ListViewItem>()
                                        .Select(item => Path.GetFileName(item.Text.Trim()) + " " + item.SubItems[1].Text).ToArray();
                        foreach (var button in All(form).OfType<Button>())
                        {
                            button.PerformClick();
                            // Each button's clipboard text is read right after its click and
                            // stored under the button's caption.
                            copied[button.Text] = Clipboard.GetText();
                        }
                        form.Close();
                    });

                    Assert.Equal(6, rows.Length);
                    Assert.Matches(@"^Client\.exe \d+\.\d+", rows.Single(row => row.StartsWith("Client.exe")));
                    Assert.Contains("readme.txt ", rows);
                    Assert.Equal(new[] { "Client ", "Server " }, rows.Where(row => !row.Contains('.')).OrderBy(row => row));
                    // Copy All gives one non-blank line per row (6). Copy Executable gives 4 lines
                    // and includes Client.exe but no .dll or readme.txt.
                    Assert.Equal(6, copied["Copy All Details"].Split('\n').Count(line => line.Trim() != string.Empty));
                    var executables = copied["Copy Executable Details"];
                    Assert.Equal(4, executables.Split('\n').Count(line => line.Trim() != string.Empty));
                    Assert.Contains("\tClient.exe\t", executables);
                    Assert.DoesNotContain(".dll", executables);
                    Assert.DoesNotContain("readme.txt", executables);

                    // U40 has an empty Files folder; clicking every button of its window must
                    // throw nothing.
                    Directory.CreateDirectory(Path.Combine(Utils.AppPath() + "\\Updates", "U40\\Files"));
                    program.Controller.UpdateFile = new UpdateFile("U40", "Full", string.Empty, "SIGN", "ResultVersion", "SIGN 2.2", false);
                    System.Exception error = null;
                    Answering(() => program.Controller.DisplayComponentVersions(), form =>
                    {
                        error = Record.Exception(() => All(form).OfType<Button>().ToList().ForEach(button => button.PerformClick()));
                        form.Close();
                    });
                    Assert.Null(error);
                }
            }
            finally
            {
                Directory.Delete(Utils.AppPath() + "\\Updates", true);
            }
        }

        [Fact]
        public void TheMonitorGivesUpOnAPlayerThatStaysDownOrNeverChanges()
        {
            var options = new Options();
            var saved = new[] { options.PingTimeout, options.StatusTimeout };
            // Both timeouts are cut to 2 seconds so the monitor gives up quickly; the old values
            // are restored in finally.
            options.PingTimeout = 2;
            options.StatusTimeout = 2;
            Firewall("127.0.0.38", true);
            try
            {
                using (var program = new ProgramUnderTest())
                {
                    program.Add("127.0.0.37", "127.0.0.38");
                    program.Controller.UpdateFile = new UpdateFile("U37", "Full", string.Empty, "SIGN", "Reboot", "SIGN 2.2", false);
                    // Run returns the players it still waits for, so the loop repeats until every
                    // player has been given up.
                    var monitor = UnityUtils.Container.Resolve<Interfaces.IUpdateMonitor>();
                    var players = program.Presenter.GetPlayers();
                    monitor.Initialize();
                    while (players.Count > 0)
                    {
                        players = monitor.Run(players, "U37", program.Presenter, Enums.UpdateCompleteStage.Reboot);
                    }

                    // No player runs at either address. .37 answers ping but never changes and
                    // hits the 2-second status timeout, while the blocked .38 exceeds the ping
                    // timeout.
                    Assert.Equal(new[] { "Error - 2 seconds timeout", "Error - Ping Timeout exceeded" }, program.Column(IpListColumns.UpdateStatus));
                }
            }
            finally
            {
                Firewall("127.0.0.38", false);
                options.PingTimeout = saved[0];
                options.StatusTimeout = saved[1];
            }
        }
    }
}
