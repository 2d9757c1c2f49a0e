/*
 * Tests the Import IP Addresses tab and the UpdaterData query calls against a Firebird provider
 * whose DataPath is the value RunStub returns for "database". Every test first writes
 * DataProviders.xml naming one provider. The tab tests then click Import through ImportedProgram,
 * while the data tests build an UpdaterData on a fresh work directory and query it. Rows are read
 * back through Column by IpListColumns index, so the expected values follow the row order the
 * import gives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Updater.Data;
using Updater.Manager.Classes;
using Updater.Manager.Views;
using Xunit;
using static Updater.Manager.Tests.ProgramUnderTest;

namespace Updater.Manager.Tests
{
    /// <summary>
    /// Import IP Addresses from the stand-in destination database that stubs/database serves, and
    /// the filters of that tab.
    /// </summary>
    public class ImportTests
    {
        static readonly string Database = RunStub("database");

        /// <summary>
        /// Overwrites the file at its fixed absolute path on each call, and only the provider name
        /// varies. Writing "Other" leaves ProviderName.Firebird with no entry, which the last test
        /// expects to throw.
        /// </summary>
        static void WriteDataProviders(string provider)
        {
            File.WriteAllText(@"C:\Data\Updater\Settings\DataProviders.xml",
                              "<Providers><Provider Name=\"" + provider + "\" Assembly=\"Updater.Firebird.dll\" DataPath=\"" + Database + "\"/></Providers>");
        }

        /// <summary>
        /// The Settings folder and the providers file are in place before the UpdaterData is
        /// constructed and queried. NewWorkDir gives each call its own current directory.
        /// </summary>
        static UpdaterData UpdaterDataOf(string provider)
        {
            Environment.CurrentDirectory = NewWorkDir();
            Directory.CreateDirectory(@"C:\Data\Updater\Settings");
            WriteDataProviders(provider);
            return new UpdaterData();
        }

        static ProgramUnderTest ImportedProgram(out List<string> dialogs)
        {
            var program = new ProgramUnderTest();
            WriteDataProviders("Firebird");
            program.View.MainPages.SelectedTab = program.View.ImportIpAddressesPage;
            // dialogs receives the messages Answering collects while the import runs; the first
            // test expects exactly one.
            dialogs = Answering(() => program.View.ImportButton.PerformClick());
            return program;
        }

        [Fact]
        public void ImportListsTheValidPlayersUncheckedWithTheChosenAliasAndShowsTheFailedOne()
        {
            List<string> dialogs;
            using (var program = ImportedProgram(out dialogs))
            {
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, program.Column(IpListColumns.IpAddress));
                Assert.Equal(new[] { "Harbour Street", "Market Square" }, program.Column(IpListColumns.StoreName));
                Assert.Equal(new[] { "Window Display", "Kiosk" }, program.Column(IpListColumns.PlayerType));
                // Imported rows arrive unchecked ("0"), whereas addresses entered on the
                // management tab arrive checked.
                Assert.Equal(new[] { "0", "0" }, program.Column(IpListColumns.Check));
                // Each player holds the password of the alias in use, while the column shows the
                // alias itself.
                Assert.All(program.Presenter.GetPlayers(), player => Assert.Equal(program.Presenter.AdminPassword, player.Password));
                Assert.All(program.Column(IpListColumns.AdminPassword), alias => Assert.Equal(program.Presenter.AdminPasswordAlias, alias));
                Assert.Single(dialogs);
                Assert.Contains("127.0.0.4\tStation Road Kiosk", dialogs[0]);
                Assert.True(program.View.StoreNameColumn.Width > 0);
            }
        }

        [Fact]
        public void EachFilterNarrowsTheImportedListAndClearBringsItBack()
        {
            List<string> dialogs;
            using (var program = ImportedProgram(out dialogs))
            {
                var view = program.View;
                // Player types are offered as Kiosk, Window Display, the reverse of their row
                // order, so the filter items are sorted rather than taken in row order.
                Assert.Equal(new[] { "Harbour Street", "Market Square" }, view.StoreNameFilterCombo.Items.Cast<string>());
                Assert.Equal(new[] { "Kiosk", "Window Display" }, view.PlayerTypeFilterCombo.Items.Cast<string>());
                // The address filter offers wildcard patterns; "127.0.0.*" below keeps both rows,
                // so * matches one whole part of the address.
                Assert.Contains("*.*.*.3", view.IpAddressFilterCombo.Items.Cast<string>());
                Assert.Contains("127.0.*.*", view.IpAddressFilterCombo.Items.Cast<string>());

                // Each tuple holds the combo, the text typed into it, the Name of its clear button
                // and the expected addresses joined with commas. "market" keeps Market Square, so
                // the store filter matches part of the name regardless of case.
                var filters = new[]
                {
                    Tuple.Create((ComboBox)view.StoreNameFilterCombo, "market", "ClearStoreNameFilterButton", "127.0.0.3"),
                    Tuple.Create((ComboBox)view.PlayerTypeFilterCombo, "Window", "ClearPlayerTypeFilterButton", "127.0.0.2"),
                    Tuple.Create((ComboBox)view.IpAddressFilterCombo, "*.*.*.3", "ClearIpAddressFilterButton", "127.0.0.3"),
                    Tuple.Create((ComboBox)view.IpAddressFilterCombo, "127.0.0.*", "ClearIpAddressFilterButton", "127.0.0.2,127.0.0.3")
                };
                foreach (var filter in filters)
                {
                    // Setting Text alone applies the filter; no button is clicked before the list
                    // is read.
                    filter.Item1.Text = filter.Item2;
                    Assert.Equal(filter.Item4, string.Join(",", program.Column(IpListColumns.IpAddress)));
                    // Clicking the clear button, found by Name among all the view's controls,
                    // brings back both rows.
                    All(view).OfType<Button>().Single(button => button.Name == filter.Item3).PerformClick();
                    Assert.Equal(2, view.IpList.Items.Count);
                }

                // Filters combine: the Harbour Street row is the Window Display player, so adding
                // Kiosk leaves no row.
                view.StoreNameFilterCombo.Text = "Harbour";
                view.PlayerTypeFilterCombo.Text = "Kiosk";
                Assert.Empty(program.Column(IpListColumns.IpAddress));
                view.PlayerTypeFilterCombo.Text = string.Empty;

                view.SelectedFilterCombo.SelectedIndex = 1;
                Assert.Empty(program.Column(IpListColumns.IpAddress));
                view.SelectedFilterCombo.SelectedIndex = 2;
                Assert.Equal(new[] { "127.0.0.2" }, program.Column(IpListColumns.IpAddress));
            }
        }

        [Fact]
        public void APlayerDeletedOnTheImportTabStaysGoneAfterAFilterChange()
        {
            List<string> dialogs;
            using (var program = ImportedProgram(out dialogs))
            {
                // The row removed with the Delete key must not come back when the store filter is
                // set and then cleared.
                program.Highlight("127.0.0.2");
                Raise(program.View.IpList, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                program.View.StoreNameFilterCombo.Text = "market";
                All(program.View).OfType<Button>().Single(button => button.Name == "ClearStoreNameFilterButton").PerformClick();

                Assert.Equal(new[] { "127.0.0.3" }, program.Column(IpListColumns.IpAddress));
            }
        }

        [Fact]
        public void GetSerializedDataGivesTheQueryRowsAsAPlayerListDocument()
        {
            var data = UpdaterDataOf("Firebird");
            // The field map names the two Player fields the query's columns fill. The returned XML
            // must deserialize as a List<Player>.
            var xml = data.GetSerializedData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer,
                                                     data.BuildFieldMap<Player>(new[] { "Description", "IpAddress" }));

            var players = (List<Player>)new XmlSerializer(typeof(List<Player>)).Deserialize(new StringReader(xml));
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.4" }, players.Select(player => player.IpAddress));
            Assert.Equal("Station Road Kiosk", players[2].Description);
        }

        [Fact]
        public void GetDataFailsForAProviderMissingFromTheSettingsAndForAFieldMapOfAnotherLength()
        {
            // With only "Other" in the settings there is no Firebird provider. ThrowsAny also
            // accepts types derived from ArgumentException.
            var data = UpdaterDataOf("Other");
            Assert.ThrowsAny<ArgumentException>(() => data.GetData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer,
                                                                            data.BuildFieldMap<Player>(new[] { "Description", "IpAddress" })));

            data = UpdaterDataOf("Firebird");
            // Assert.Throws requires exactly Exception, not a derived type. A one-name map against
            // the query's columns produces the message checked next.
            var error = Assert.Throws<Exception>(() => data.GetData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer,
                                                                             data.BuildFieldMap<Player>(new[] { "IpAddress" })));
            Assert.Equal("reader.FieldCount must equal fieldMap.Length", error.Message);
        }
    }
}
