/*
 * Acts as the main window of a player update manager. Almost every click, key press and filter
 * change is passed to an injected controller, while the form reads a few control values itself and
 * takes the player list from an injected model. The list's sorter is detached while rows are added
 * or changed and attached again afterwards. Check and Log cells are painted here, and the Log
 * column's pixel span noted during painting is what mouse-up uses to open a log. The sorter exists
 * only after the Load event, and the controller only after injection.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Unity;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Manager.Settings;

namespace Updater.Manager.Views {
    public partial class MainView : Form {

        /// <summary>
        /// Null until Unity calls InjectController; the Resize handler checks for this.
        /// </summary>
        private IController controller;
        /// <summary>
        /// Created in MainViewLoad; until then DoUnsorted and IpEditKeyPress put back null, which
        /// leaves the list unsorted.
        /// </summary>
        private IpListSorter ipListSorter;
        private IModel model;
        /// <summary>
        /// Left and right pixel edges of the Log column, taken from the last Log cell painted. Both
        /// stay 0 until the first paint.
        /// </summary>
        private int logLeft;
        private int logRight;

        public MainView() { InitializeComponent(); }

        public void DisplayBuildNumber( string buildNumber ) { Text = "Updater Manager - " + buildNumber; }
        
        /// <summary>
        /// Unity calls methods marked [InjectionMethod] when it builds the instance, so nothing
        /// that uses the controller runs safely before then.
        /// </summary>
        [InjectionMethod]
        public void InjectController( IController controller ) { this.controller = controller; }
        
        [InjectionMethod]
        public void InjectModel( IModel model ) { this.model = model; }

        /// <summary>
        /// An empty box asks the controller for the next address. Otherwise the controller adds the
        /// typed one. No text is passed, so the controller reads the box itself.
        /// </summary>
        private void AddIpAddress() {
            if ( IpEdit.Text == string.Empty ) {
                controller.AddNextIpAddress();
            } else {
                controller.AddIpAddress();
            }
        }

        /// <summary>
        /// Runs without the sorter so the new row is not placed by sort order while it is being
        /// added.
        /// </summary>
        private void AddIpButtonClick( object sender, EventArgs e ) { DoUnsorted( AddIpAddress ); }

        /// <summary>
        /// Keeps the window 74 pixels taller than the bottom panel's top; with the panel at 635
        /// from the designer, Height becomes 709.
        /// </summary>
        private void AdjustHeight() { Height = BottomPanel.Top + 74; }

        /// <summary>
        /// Uses the same controller call as GetPackageIdsButtonClick, except that the first flag is
        /// true here.
        /// </summary>
        private void CheckPlayersButtonClick( object sender, EventArgs e ) {
            controller.CheckTargetPlayers( true, true );
        }

        /// <summary>
        /// Each setter gets false and the filtering runs once at the end, not once per filter. The
        /// selected-players filter is not touched here.
        /// </summary>
        private void ClearFilters() {
            controller.UpdateIpAddressFilter( string.Empty, false );
            controller.UpdateStoreNameFilter( string.Empty, false );
            controller.UpdatePlayerTypeFilter( string.Empty, false );
            controller.UpdatePackageIdFilter( string.Empty, false );
            controller.FilterPlayers();
        }

        /// <summary>
        /// Setting Text raises TextChanged, so the cleared filter reaches the controller through
        /// IpAddressFilterComboTextChanged. The other three Clear buttons work the same way.
        /// </summary>
        private void ClearIpAddressFilterButtonClick( object sender, EventArgs e ) {
            IpAddressFilterCombo.Text = string.Empty;
        }

        private void ClearPackageIdFilterButtonClick( object sender, EventArgs e ) {
            PackageIdFilterCombo.Text = string.Empty;
        }

        private void ClearPlayerTypeFilterButtonClick( object sender, EventArgs e ) {
            PlayerTypeFilterCombo.Text = string.Empty;
        }

        private void ClearStoreNameFilterButtonClick( object sender, EventArgs e ) {
            StoreNameFilterCombo.Text = string.Empty;
        }

        private void ComponentVersionsButtonClick( object sender, EventArgs e ) {
            controller.DisplayComponentVersions();
        }

        private void DeleteIpButtonClick( object sender, EventArgs e ) {
            controller.DeleteIpEntries();
        }

        private void DeleteNonUpdateableButtonClick( object sender, EventArgs e ) {
            controller.DeleteNonUpdateableIpItems();
        }

        private void DescriptionLabelDoubleClick( object sender, EventArgs e ) {
            Clipboard.SetText( DescriptionLabel.Text );
        }

        /// <summary>
        /// The sorter is put back in a finally block, so an exception in the action still restores
        /// sorting. Assigning a non-null ListViewItemSorter makes WinForms sort again, so one sort
        /// happens at the end instead of one per change.
        /// </summary>
        private void DoUnsorted( Action action ) {

            IpList.ListViewItemSorter = null;
            try {
                action.Invoke();
            } finally {
                IpList.ListViewItemSorter = ipListSorter;
            }

        }

        /// <summary>
        /// The Check sub-item text "0" selects the first Wingdings glyph and any other text selects
        /// the second. Each is drawn at 12 points at the cell's top-left corner.
        /// </summary>
        private void DrawCheckbox( DrawListViewSubItemEventArgs e ) {
            var item = e.Item;
            var graphics = e.Graphics;

            var data = item.SubItems[ IpListColumns.Check ].Text == "0" ? '¨'.ToString() : 'þ'.ToString();
            var fontColor = item.Selected ?
                SystemColors.HighlightText
                :
                SystemColors.WindowText;

            var brush = new SolidBrush( fontColor );

            var point = GetBoundsTopLeft( e.Bounds );
            // The background must be filled before the glyph is drawn, or the fill would cover it.
            // A focused row uses Highlight and an unfocused row uses InactiveCaption.
            if ( item.Selected ) {
                var itemBrush = item.Focused
                    ?
                    new SolidBrush( SystemColors.Highlight )
                    :
                    new SolidBrush( SystemColors.InactiveCaption );

                graphics.FillRectangle( itemBrush, e.Bounds );
                itemBrush.Dispose();
            }

            using ( var font = new Font( "Wingdings", 12, FontStyle.Regular ) ) {
                graphics.DrawString( data, font, brush, point );
            }
            brush.Dispose();
        }

        private void DrawLogButton( DrawListViewSubItemEventArgs e ) {
            var item = e.Item;
            var graphics = e.Graphics;

            if ( item.Selected ) {
                var itemBrush = item.Focused
                    ?
                    new SolidBrush( SystemColors.Highlight )
                    :
                    new SolidBrush( SystemColors.InactiveCaption );

                graphics.FillRectangle( itemBrush, e.Bounds );
                itemBrush.Dispose();
            }

            // A non-empty Log value, the log path, draws a blank push button over the whole cell;
            // an empty one falls back to default drawing.
            if ( e.Item.SubItems[ IpListColumns.Log ].Text != string.Empty ) {
                ButtonRenderer.DrawButton( graphics, e.Bounds, PushButtonState.Normal );
            } else {
                e.DrawDefault = true;
            }
        }

        private void ExitButtonClick( object sender, EventArgs e ) {
            // The save prompt runs before Close, and closing then raises FormClosed, which stores
            // the password alias.
            controller.QuerySaveChanges();
            Close();
        }

        private void ExportToPandoranButton_Click( object sender, EventArgs e ) { }

        private PointF GetBoundsTopLeft( Rectangle bounds ) { return new PointF( bounds.X, bounds.Y ); }

        private void GetPackageIdsButtonClick( object sender, EventArgs e ) {
            controller.CheckTargetPlayers( false, true );
        }

        /// <summary>
        /// The order matters. Import into a new list in import mode, build the filter choices,
        /// clear the four text filters, then set the selected filter to all players. That last step
        /// raises TextChanged, which applies it through UpdateSelectedFilter.
        /// </summary>
        private void ImportButtonClick( object sender, EventArgs e ) {
            DoUnsorted( ImportIpAddresses );
            controller.StartFiltering();
            controller.UpdateFilterItems();
            DoUnsorted( ClearFilters );
            SelectedFilterCombo.Text = Resources.AllPlayers;
        }

        private void ImportIpAddresses() {
            controller.CreateNewIplist();
            controller.SwitchToImportDisplayMode();
            controller.ImportIpAddresses();
        }

        private void IpAddressFilterComboTextChanged( object sender, EventArgs e ) {
            DoUnsorted( UpdateIpAddressFilter );
        }

        /// <summary>
        /// Inlines DoUnsorted because the controller's result is needed; true marks the key
        /// handled, so the text box ignores that character.
        /// </summary>
        private void IpEditKeyPress( object sender, KeyPressEventArgs e ) {
            IpList.ListViewItemSorter = null;
            try {
                e.Handled = controller.ProcessIpEditKeyPress( e.KeyChar );
            } finally {
                IpList.ListViewItemSorter = ipListSorter;
            }
        }

        /// <summary>
        /// A click on the current sort column toggles the order, for example IP Address ascending,
        /// then descending, then ascending again. A click on another column switches to it in
        /// ascending order.
        /// </summary>
        private void IpListColumnClick( object sender, ColumnClickEventArgs e ) {
            if ( e.Column == ipListSorter.SortColumn ) {
                if ( ipListSorter.SortOrder == SortOrder.Ascending ) {
                    ipListSorter.SortOrder = SortOrder.Descending;
                } else {
                    ipListSorter.SortOrder = SortOrder.Ascending;
                }
            } else {
                ipListSorter.SortColumn = e.Column;
                ipListSorter.SortOrder = SortOrder.Ascending;
            }

            IpList.Sort();

        }

        private void IpListColumnWidthChanged( object sender, ColumnWidthChangedEventArgs e ) { }

        private void IpListColumnWidthChanging( object sender, ColumnWidthChangingEventArgs e ) { }

        private void IpListDrawColumnHeader( object sender, DrawListViewColumnHeaderEventArgs e ) {
            e.DrawDefault = true;
        }

        private void IpListDrawSubItem( object sender, DrawListViewSubItemEventArgs e ) {
            // The Log bounds are taken from each Log cell as it is painted, so they follow column
            // resizing and scrolling once the list is repainted.
            if ( e.ColumnIndex == IpListColumns.Log ) {
                logLeft = e.Bounds.Left;
                logRight = e.Bounds.Right;
            }

            if ( e.ColumnIndex == IpListColumns.Check ) {
                DrawCheckbox( e );
            } else {
                if ( e.ColumnIndex == IpListColumns.Log ) {
                    DrawLogButton( e );
                } else {
                    e.DrawDefault = true;
                }
            }

        }

        private void IpListKeyUp( object sender, KeyEventArgs e ) {
            // Passes the Ctrl state and the key code as an int; GetHashCode on this int-based enum
            // returns its numeric value.
            e.Handled = controller.ProcessIpListKeyUp( e.Control, e.KeyCode.GetHashCode() );
        }

        /// <summary>
        /// Log clicks work only in normal display mode. A click on a row whose x falls within the
        /// recorded Log span opens that row's log path, and an empty path does nothing.
        /// </summary>
        private void IpListMouseUp( object sender, MouseEventArgs e ) {
            if ( controller.Presenter.DisplayMode == DisplayMode.Normal ) {
                var item = IpList.GetItemAt( e.X, e.Y );
                if ( item != null ) {
                    if ( e.X >= logLeft && e.X <= logRight ) {
                        var path = item.SubItems[ IpListColumns.Log ].Text;
                        if ( path != string.Empty ) {
                            controller.ShowLogWindow( path );
                        }
                    }
                }
            }
        }

        private void IpListPopupMenuOpening( object sender, System.ComponentModel.CancelEventArgs e ) {
            // The menu is built afresh each time it opens. Cancel is cleared because WinForms
            // cancels the opening of a strip that had no items, and this strip starts empty.
            controller.BuildIpListPopupMenu( IpListPopupMenu.Items );
            e.Cancel = false;
        }

        private void IpListSelectedIndexChanged( object sender, EventArgs e ) {
            // The Delete and Update Alias buttons both depend on the current selection, so both
            // are refreshed on every selection change.
            controller.UpdateDeleteIpButtonState();
            controller.UpdateUpdateAliasButtonState();
        }

        private void LoadButtonClick( object sender, EventArgs e ) {
            // The IP list is loaded first, so the model's player list shown next and the filter
            // choices built after it reflect the new file.
            controller.LoadIpList();
            controller.LoadPlayerList( model.PlayerList );
            controller.StartFiltering();
            controller.UpdateFilterItems();
        }

        private void MainPagesSelectedIndexChanged( object sender, EventArgs e ) {
            // The import tab turns on import mode and rebuilds the filter choices; the management
            // tab returns to normal mode.
            if ( MainPages.SelectedTab == ImportIpAddressesPage ) {
                controller.SwitchToImportDisplayMode();
                controller.StartFiltering();
                controller.UpdateFilterItems();
            } else {
                if ( MainPages.SelectedTab == IpAddressManagementPage ) {
                    controller.SwitchToNormalDisplayMode();
                }
            }
        }

        private void MainViewFormClosed( object sender, FormClosedEventArgs e ) {
            // Runs on every close, including the Exit button, so the chosen alias is kept in
            // settings.
            ManagerSettings.CurrentPasswordAlias = PasswordCombo.Text;
        }

        private void MainViewLoad( object sender, EventArgs e ) {
            // The player list and layout are set up before the sorter exists, so these first rows
            // are added without sorting.
            controller.LoadPlayerList( model.PlayerList );
            controller.PositionControlsAfterResize();

            ipListSorter = new IpListSorter();
            IpList.ListViewItemSorter = ipListSorter;

            // The Component Versions button is hidden in the designer and shown only under a
            // debugger.
            if ( Debugger.IsAttached ) {
                ComponentVersionsButton.Visible = true;
            }
        }

        private void MainViewResize( object sender, EventArgs e ) {
            // Resize can arrive before the controller is injected, so layout waits for it, but the
            // height is still fixed.
            if ( controller != null ) {
                controller.PositionControlsAfterResize();
            }
            AdjustHeight();
        }

        private void NewIpListButtonClick( object sender, EventArgs e ) {
            controller.CreateNewIplist();
        }

        private void OptionsButtonClick( object sender, EventArgs e ) { controller.LaunchOptionsDialog(); }

        private void PlayerTypeFilterComboTextChanged( object sender, EventArgs e ) {
            DoUnsorted( UpdatePlayerTypeFilter );
        }

        private void PackageIdFilterComboTextChanged( object sender, EventArgs e ) {
            DoUnsorted( UpdatePackageIdFilter );
        }

        private void RangeBuildButtonClick( object sender, EventArgs e ) {
            controller.BuildIpAddressRange();
        }

        private void SaveAsButtonClick( object sender, EventArgs e ) {
            controller.SaveIpListAs();
        }

        private void SaveButtonClick( object sender, EventArgs e ) {
            controller.Save();
        }

        private void SelectedFilterComboTextChanged( object sender, EventArgs e ) {
            DoUnsorted( UpdateSelectedFilter );
        }

        private void SelectUpdateButtonClick( object sender, EventArgs e ) {
            controller.SelectUpdateFile();
        }

        private void StoreNameFilterComboTextChanged( object sender, EventArgs e ) {
            DoUnsorted( UpdateStoreNameFilter );
        }

        /// <summary>
        /// The timer is enabled in the designer with the default 100 ms interval, so the height is
        /// reset about ten times a second while it exceeds 100 pixels.
        /// </summary>
        private void Timer1Tick( object sender, EventArgs e ) {
            if ( Height > 100 ) {
                AdjustHeight();
            }
        }

        private void UpdateAliasButtonClick( object sender, EventArgs e ) {
            controller.UpdatePasswordAliases();
        }

        private void UpdateButtonClick( object sender, EventArgs e ) {
            controller.UpdatePlayers();

            // The update file is kept before UnityUtils.SetUp(this) and assigned afterwards to
            // whatever controller the view then holds, so the chosen update carries across the
            // setup.
            var updateFile = controller.UpdateFile;

            UnityUtils.SetUp( this );
            controller.UpdateFile = updateFile;
        }

        /// <summary>
        /// The combo handlers pass true, unlike ClearFilters, which passes false for the four
        /// filters and filters once at the end.
        /// </summary>
        private void UpdateIpAddressFilter() {
            controller.UpdateIpAddressFilter( IpAddressFilterCombo.Text, true );
        }

        private void UpdatePlayerTypeFilter() {
            controller.UpdatePlayerTypeFilter( PlayerTypeFilterCombo.Text, true );
        }

        private void UpdateSelectedFilter() {
            controller.UpdateSelectedFilter( SelectedFilterCombo.Text, true );
        }

        private void UpdateStoreNameFilter() {
            controller.UpdateStoreNameFilter( StoreNameFilterCombo.Text, true );
        }

        private void UpdatePackageIdFilter() {
            controller.UpdatePackageIdFilter( PackageIdFilterCombo.Text, true );
        }

        private void GetLogFilesButtonClick( object sender, EventArgs e ) { controller.GetLogFiles(); }

    }
}
