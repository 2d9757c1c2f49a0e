/*
 * Drives the IP Address Management tab the way a user would, then reads the list back by column
 * through ProgramUnderTest. Actions are typing with Enter, buttons, keys, popup menu items and
 * column clicks. Raise is given a control, the name of one of its protected On... methods and the
 * event arguments, so keys and clicks happen without real input. Modal dialogs go through
 * Answering, either with a preset answer (Answer, ChooseFile) or with a callback that receives the
 * form; the strings it returns are the messages checked. Options values outlive the program, so
 * the tests that change them restore them in finally, and another test restarts on the same work
 * directory to see what was kept.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Forms;
using Updater.Manager.Views;
using Xunit;
using static Updater.Manager.Tests.ProgramUnderTest;

namespace Updater.Manager.Tests
{
    /// <summary>
    /// The jobs of the IP Address Management tab and the player list, as a user does them.
    /// </summary>
    public class IpListTests
    {
        [Fact]
        public void AddsTypedNextAndRangeAddressesCheckedWithTheChosenAlias()
        {
            using (var program = new ProgramUnderTest())
            {
                // Three ways of adding are used in turn: Add, Enter in the address box, and an
                // empty entry.
                program.Add("127.0.0.21");
                program.View.IpEdit.Text = "127.0.0.30";
                Raise(program.View.IpEdit, "OnKeyPress", new KeyPressEventArgs('\r'));
                program.Add(string.Empty);
                program.View.RangeFromEdit.Text = "127.0.1.1";
                program.View.RangeToEdit.Text = "127.0.0.254";
                program.View.RangeBuildButton.PerformClick();

                // Rows keep the order in which they were added.
                Assert.Equal(new[] { "127.0.0.21", "127.0.0.30", "127.0.0.31", "127.0.0.254", "127.0.0.255", "127.0.1.0", "127.0.1.1" },
                             program.Column(IpListColumns.IpAddress));
                Assert.All(program.Column(IpListColumns.Check), check => Assert.Equal("1", check));
                Assert.All(program.Column(IpListColumns.AdminPassword), alias => Assert.Equal(program.Presenter.AdminPasswordAlias, alias));
                Assert.All(program.Presenter.GetPlayers(), player => Assert.Equal(program.Presenter.AdminPassword, player.Password));
                // Save is enabled because the list has unsaved changes.
                Assert.True(program.View.SaveButton.Enabled);
            }
        }

        [Fact]
        public void AnInvalidOrDuplicateAddressIsRefusedWithItsMessage()
        {
            using (var program = new ProgramUnderTest())
            {
                program.Add("127.0.0.21");
                // The first entry is malformed and the second is a duplicate, so there is one
                // refusal message for each, in that order. Entering the same values with Enter
                // must give the same messages.
                var messages = Answering(() => program.Add("127.0.0", "127.0.0.21"));
                var entered = Answering(() =>
                {
                    foreach (var ip in new[] { "127.0.0", "127.0.0.21" })
                    {
                        program.View.IpEdit.Text = ip;
                        Raise(program.View.IpEdit, "OnKeyPress", new KeyPressEventArgs('\r'));
                    }
                });

                Assert.Equal(new[] { "Invalid Input: The IP Address has an invalid format", "Invalid Input: The IP Address is already in the list" }, messages);
                Assert.Equal(messages, entered);
                Assert.Equal(new[] { "127.0.0.21" }, program.Column(IpListColumns.IpAddress));
                // The address box ends up empty even though both entries were refused.
                Assert.Equal(string.Empty, program.View.IpEdit.Text);
            }
        }

        [Fact]
        public void DeletesHighlightedRowsByButtonDeleteKeyAndControlA()
        {
            using (var program = new ProgramUnderTest())
            {
                // One row goes through the Delete button and the next through the Delete key on
                // key up; the button is enabled once a row is highlighted.
                program.Add("127.0.0.21", "127.0.0.22", "127.0.0.23", "127.0.0.24");
                program.Highlight("127.0.0.21");
                Assert.True(program.View.DeleteIpButton.Enabled);
                program.View.DeleteIpButton.PerformClick();
                program.Highlight("127.0.0.22");
                Raise(program.View.IpList, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "127.0.0.23", "127.0.0.24" }, program.Column(IpListColumns.IpAddress));

                program.Highlight();
                // Ctrl+A highlights every row, so the Delete that follows empties the list.
                Raise(program.View.IpList, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.A));
                Raise(program.View.IpList, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Assert.Empty(program.Column(IpListColumns.IpAddress));
            }
        }

        [Fact]
        public void DeleteNonUpdateableKeepsOnlyPlayersReadyToBeUpdated()
        {
            using (var program = new ProgramUnderTest())
            {
                program.Add("127.0.0.21", "127.0.0.22", "127.0.0.23");
                // Only .22 is made ReadyToBeUpdated. The incompatible .23 and .21, which has no
                // status set, are both removed.
                program.Presenter.SetPackageIdSuccess("127.0.0.22", PackageIdSuccess.ReadyToBeUpdated);
                program.Presenter.SetPackageIdSuccess("127.0.0.23", PackageIdSuccess.IncompatiblePlayer);
                program.View.DeleteNonUpdateableButton.PerformClick();

                Assert.Equal(new[] { "127.0.0.22" }, program.Column(IpListColumns.IpAddress));
            }
        }

        [Fact]
        public void SavesSavesAsStartsNewAndLoadsIpLists()
        {
            using (var program = new ProgramUnderTest())
            {
                var first = Path.Combine(program.WorkDir, "first.xml");
                var second = Path.Combine(program.WorkDir, "second.xml");
                program.Add("127.0.0.21");
                // Cancel on the New prompt keeps the unsaved list.
                Answering(() => program.View.NewIpListButton.PerformClick(), Answer(DialogResult.Cancel));
                Assert.Equal(new[] { "127.0.0.21" }, program.Column(IpListColumns.IpAddress));
                // The first Save of an unnamed list asks for a file. Afterwards the label shows
                // its path and Save is disabled until the next change.
                Answering(() => program.View.SaveButton.PerformClick(), ChooseFile(first));
                Assert.Equal(first, program.View.CurrentIpListLabel.Text);
                Assert.False(program.View.SaveButton.Enabled);

                program.Add("127.0.0.22");
                Assert.True(program.View.SaveButton.Enabled);
                // A list that already has a file is saved without any dialog, straight into that
                // file.
                Assert.Empty(Answering(() => program.View.SaveButton.PerformClick()));
                Assert.Contains("127.0.0.22", File.ReadAllText(first));

                // Save As switches the current file, so later saves go to second.xml.
                Answering(() => program.View.SaveAsButton.PerformClick(), ChooseFile(second));
                Assert.Equal(second, program.View.CurrentIpListLabel.Text);
                program.Add("127.0.0.23");
                // New is clicked without Answering. Once the list is cleared, the row added after
                // Save As is found in second.xml and the label is empty.
                program.View.NewIpListButton.PerformClick();
                Assert.Contains("127.0.0.23", File.ReadAllText(second));
                Assert.Empty(program.Column(IpListColumns.IpAddress));
                Assert.Equal(string.Empty, program.View.CurrentIpListLabel.Text);

                // Loading restores both saved rows in their saved order and leaves Save disabled.
                Answering(() => program.View.LoadButton.PerformClick(), ChooseFile(first));
                Assert.Equal(new[] { "127.0.0.21", "127.0.0.22" }, program.Column(IpListColumns.IpAddress));
                Assert.Equal(first, program.View.CurrentIpListLabel.Text);
                Assert.False(program.View.SaveButton.Enabled);
            }
        }

        [Fact]
        public void ExitWithUnsavedChangesOfANewListAsksToSaveThenForAFile()
        {
            using (var program = new ProgramUnderTest())
            {
                var list = Path.Combine(program.WorkDir, "exit.xml");
                program.Add("127.0.0.21");
                // Answers are given in order: Yes to the save prompt, then a file for the new
                // list. The view is disposed afterwards.
                var dialogs = Answering(() => program.View.ExitButton.PerformClick(), Answer(DialogResult.Yes), ChooseFile(list));

                Assert.StartsWith(program.View.Text + ": You must save your changes", dialogs[0]);
                Assert.Contains("127.0.0.21", File.ReadAllText(list));
                Assert.True(program.View.IsDisposed);
            }
        }

        [Fact]
        public void SelectUpdateListsThePackagesAndShowsTheChosenOneOrSaysThereAreNone()
        {
            using (var program = new ProgramUnderTest())
            {
                // The first program has an empty work directory, so Select Update only reports
                // that no update files exist.
                var messages = Answering(() => program.View.SelectUpdateButton.PerformClick());
                Assert.StartsWith("Missing Update Files: Updater Manager cannot find any update files.", messages.Single());
            }
            var workDir = NewWorkDir();
            // MakePackage takes the work directory, update ID, target package IDs, update stage
            // and version.
            MakePackage(workDir, "U51", "SIGN, OTHER", "Timed", "2.2");
            MakePackage(workDir, "U52", "SIGN", "Reboot", "2.3");
            using (var program = new ProgramUnderTest(workDir))
            {
                string[] listed = null;
                // The callback reads the IDs from the dialog's UpdateFileListBox and then cancels.
                // Cancelling must leave the update labels empty.
                Answering(() => program.View.SelectUpdateButton.PerformClick(), form =>
                {
                    listed = All(form).OfType<Controls.UpdateFileListBox>().Single().Items.Cast<UpdateFile>().Select(update => update.UpdateId).ToArray();
                    form.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(new[] { "U51", "U52" }, listed.OrderBy(id => id));
                Assert.Equal(string.Empty, program.View.UpdateIdLabel.Text);
                program.SelectUpdate("U51");

                // The type and description shown are not passed to MakePackage; the target label
                // shows the target IDs exactly as given.
                Assert.Equal(new[] { "U51", "Full", "Sample U51", "SIGN, OTHER" },
                             new[] { program.View.UpdateIdLabel.Text, program.View.TypeLabel.Text, program.View.DescriptionLabel.Text, program.View.TargetLabel.Text });
            }
        }

        [Fact]
        public void PopupMenuSelectsDeselectsOverridesAndExportsTheBatchFile()
        {
            using (var program = new ProgramUnderTest())
            {
                program.Add("127.0.0.21", "127.0.0.22", "127.0.0.23");
                // Each menu action is checked against both the Check column and the players' Check
                // values, so the presenter's data changes along with the display.
                Click(program, "Deselect All");
                Assert.Equal(new[] { "0", "0", "0" }, program.Column(IpListColumns.Check));
                program.Highlight("127.0.0.21", "127.0.0.22");
                Click(program, "Select Highlighted");
                Assert.Equal(new[] { "1", "1", "0" }, program.Column(IpListColumns.Check));
                program.Highlight("127.0.0.21");
                Click(program, "Deselect Highlighted");
                Assert.Equal(new[] { "0", "1", "0" }, program.Column(IpListColumns.Check));
                Assert.Equal(new[] { "0", "1", "0" }, program.Presenter.GetPlayers().Select(player => player.Check));

                // With only .22 checked, the exported file has two lines, and the second addresses
                // \\127.0.0.22.
                Click(program, "Export PSExec test batch file");
                var batch = File.ReadAllLines(@"C:\Data\Updater\PSExecTest\PSexecTest.bat");
                Assert.Equal(2, batch.Length);
                Assert.Contains(@"\\127.0.0.22 ", batch[1]);

                // The override item is offered only while the highlighted row is an incompatible
                // player. Using it marks that row ready and enables Update.
                program.Presenter.SetPackageIdSuccess("127.0.0.22", PackageIdSuccess.IncompatiblePlayer);
                program.Highlight("127.0.0.21");
                Assert.DoesNotContain("Override Incompatible Players", MenuItems(program));
                program.Highlight("127.0.0.22");
                Click(program, "Override Incompatible Players");
                Assert.Equal("Ready to be updated", program.Cell("127.0.0.22", IpListColumns.UpdateStatus));
                Assert.True(program.View.UpdateButton.Enabled);

                Click(program, "Select All");
                Assert.Equal(new[] { "1", "1", "1" }, program.Column(IpListColumns.Check));
            }
        }

        [Fact]
        public void OptionsAreSavedOnOkOnly()
        {
            // A separate Options instance reads the values before the program starts and again
            // after it is disposed, so the values are kept outside the program.
            var options = new Options();
            var saved = new[] { options.PingTimeout, options.StatusTimeout };
            var password = options.ActiveAdminPassword;
            try
            {
                using (var program = new ProgramUnderTest())
                {
                    Answering(() => program.View.OptionsButton.PerformClick(), form =>
                    {
                        var view = (OptionsView)form;
                        view.PingTimeoutEdit.Value = 123;
                        view.StatusTimeoutEdit.Value = 456;
                        view.ActiveAdminPasswordEdit.Text = "changed";
                        view.OkButton.PerformClick();
                    });
                    // Cancel must discard the ping timeout of 7, leaving the 123 saved by OK in
                    // the first dialog.
                    Answering(() => program.View.OptionsButton.PerformClick(), form =>
                    {
                        ((OptionsView)form).PingTimeoutEdit.Value = 7;
                        ((OptionsView)form).CancelOptionsButton.PerformClick();
                    });
                }
                Assert.Equal(new[] { 123, 456 }, new[] { options.PingTimeout, options.StatusTimeout });
                Assert.Equal("changed", options.ActiveAdminPassword);
            }
            finally
            {
                options.PingTimeout = saved[0];
                options.StatusTimeout = saved[1];
                options.ActiveAdminPassword = password;
            }
        }

        [Fact]
        public void UpdateAliasChangesTheHighlightedRowsAndTheAliasIsKeptForTheNextStart()
        {
            string workDir;
            string alias;
            using (var program = new ProgramUnderTest())
            {
                workDir = program.WorkDir;
                program.Add("127.0.0.21", "127.0.0.22");
                // The second alias is chosen after both rows were added, so only the highlighted
                // .22 changes. It takes the item's Password, while the column shows the item's
                // Text.
                program.View.PasswordCombo.SelectedIndex = 1;
                var second = (ComboItem)program.View.PasswordCombo.SelectedItem;
                alias = second.Text;
                program.Highlight("127.0.0.22");
                program.View.UpdateAliasButton.PerformClick();

                Assert.Equal(new[] { program.Column(IpListColumns.AdminPassword)[0], alias }, program.Column(IpListColumns.AdminPassword));
                Assert.Equal(second.Password, program.Presenter.GetPlayers()[1].Password);
                Assert.NotEqual(second.Password, program.Presenter.GetPlayers()[0].Password);
            }
            // A new program on the same work directory starts with the last chosen alias.
            using (var program = new ProgramUnderTest(workDir))
            {
                Assert.Equal(alias, program.View.PasswordCombo.Text);
            }
        }

        [Fact]
        public void TheChosenAliasStaysChosenWhenAnUpdateSetsTheProgramUpAgain()
        {
            using (var program = new ProgramUnderTest())
            {
                program.View.PasswordCombo.SelectedIndex = 1;
                var alias = program.View.PasswordCombo.Text;
                // SetUp runs again on the live view, and the chosen alias must still apply to the
                // next address added.
                UnityUtils.SetUp(program.View);
                program.Add("127.0.0.21");

                Assert.Equal(alias, program.Cell("127.0.0.21", IpListColumns.AdminPassword));
            }
        }

        [Fact]
        public void AColumnHeaderSortsAndASecondClickReversesTheOrder()
        {
            using (var program = new ProgramUnderTest())
            {
                program.Add("127.0.0.23", "127.0.0.21", "127.0.0.22");
                // The first header click sorts the addresses ascending; a second click on the same
                // column reverses the order.
                Raise(program.View.IpList, "OnColumnClick", new ColumnClickEventArgs(IpListColumns.IpAddress));
                Assert.Equal(new[] { "127.0.0.21", "127.0.0.22", "127.0.0.23" }, program.Column(IpListColumns.IpAddress));
                Raise(program.View.IpList, "OnColumnClick", new ColumnClickEventArgs(IpListColumns.IpAddress));
                Assert.Equal(new[] { "127.0.0.23", "127.0.0.22", "127.0.0.21" }, program.Column(IpListColumns.IpAddress));
            }
        }

        /// <summary>
        /// Raises Opening before reading the items, because the item set depends on the highlight;
        /// for example, Override Incompatible Players appears only for an incompatible row.
        /// </summary>
        static string[] MenuItems(ProgramUnderTest program)
        {
            Raise(program.View.IpListPopupMenu, "OnOpening", new CancelEventArgs(true));
            return program.View.IpListPopupMenu.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Opens the menu first so its items are current. Single fails if no item, or more than
        /// one, has that exact text.
        /// </summary>
        static void Click(ProgramUnderTest program, string text)
        {
            MenuItems(program);
            program.View.IpListPopupMenu.Items.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
        }
    }
}
