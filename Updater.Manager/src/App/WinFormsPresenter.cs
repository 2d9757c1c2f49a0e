using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Forms;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Manager.Settings;
using Updater.Manager.Views;
using Updater.Utilities;

namespace Updater.Manager.App
{
	/// <summary>
	///    Shows the controller's results on the main view. Each row of the player list holds its
	///    Player in Tag, kept in step with the row's cells.
	/// </summary>
	public class WinFormsPresenter : IPresenter
	{
		/// <summary>
		/// Folder where the open and save dialogs for ip lists start, whatever the current ip list
		/// path is.
		/// </summary>
		private const string IpListFolder = @"C:\Data\Updater\IPLists";
		private readonly MainView view;
		private DisplayMode displayMode;
		/// <summary>
		/// Each SaveButtonEnabledStates call replaces this. A restore therefore brings back the
		/// states of the last save, and a restore before any save changes nothing.
		/// </summary>
		private Dictionary<Button, bool> buttonStates = new Dictionary<Button, bool>();

		public WinFormsPresenter(MainView mainView)
		{
			view = mainView;
		}

		#region Properties

		public UpdateFile UpdateFile { get; set; }

		public PlayerList FilterPlayers { get; set; }

		/// <summary>
		///    The columns the designer hides (player name, store name, type and notes) show in
		///    Import mode only.
		/// </summary>
		public DisplayMode DisplayMode
		{
			get { return displayMode; }
			set
			{
				displayMode = value;
				UpdateColumnWidths();
			}
		}

		public int PlayerCount => view.IpList.Items.Count;

		public string IpEditText
		{
			get { return view.IpEdit.Text; }
			set { view.IpEdit.Text = value; }
		}

		public string RangeFromIp
		{
			get { return view.RangeFromEdit.Text; }
			set { view.RangeFromEdit.Text = value; }
		}

		public string RangeToIp
		{
			get { return view.RangeToEdit.Text; }
			set { view.RangeToEdit.Text = value; }
		}

		public string AdminPassword => (view.PasswordCombo.SelectedItem as ComboItem)?.Password ?? string.Empty;

		public string AdminPasswordAlias => (view.PasswordCombo.SelectedItem as ComboItem)?.Text ?? string.Empty;

		#endregion

		#region IPresenter Members

		///<summary>
		///   Runs at every set up, so it fills the password aliases afresh and hooks no events.
		///   An options entry "alias=password" is split at its first '=', one without is its own alias.
		///   The alias the combo shows stays chosen while it is offered; else the saved one is chosen.
		///</summary>
		public void Initialize()
		{
			// Read before Clear, because Clear drops the selected item and would leave the alias
			// empty.
			var shown = AdminPasswordAlias;
			var items = view.PasswordCombo.Items;
			items.Clear();
			foreach (var entry in new Options().AdminPasswords)
			{
				// The count of 2 keeps any later '=' in the password: "ops=pa=ss" gives alias
				// "ops" and password "pa=ss". With no '=' there is one part, so parts[0] and
				// parts[Length - 1] are the same text.
				var parts = entry.Split(new[] { '=' }, 2);
				items.Add(new ComboItem(parts[0], parts[parts.Length - 1]));
			}
			var alias = ManagerSettings.CurrentPasswordAlias;
			// With no aliases in the options nothing is selected, and AdminPassword and
			// AdminPasswordAlias both read as empty.
			view.PasswordCombo.SelectedItem = items.Cast<ComboItem>().FirstOrDefault(item => item.Text == shown)
			                                  ?? items.Cast<ComboItem>().FirstOrDefault(item => item.Text == alias)
			                                  ?? items.Cast<ComboItem>().FirstOrDefault();

			DisplayBuildNumber(Assembly.GetExecutingAssembly().GetName().Version.ToString());
			UpdateCurrentIpListPath();
			UpdatePingButtonEnabledState();
			UpdateUpdatePlayersButtonEnabledState();
			UpdateDeleteIpButtonState();
			UpdateUpdateAliasButtonState();
		}

		public void DisplayBuildNumber(string buildNumber)
		{
			view.DisplayBuildNumber(buildNumber);
		}

		public void AddPlayer(string ipAddress)
		{
			// Players added by address start checked and take the alias and password chosen at
			// this moment.
			AddPlayer(new Player
			{
				Check = Resources.One,
				IpAddress = ipAddress,
				Password = AdminPassword,
				PasswordAlias = AdminPasswordAlias
			});
		}

		public void AddPlayer(Player player)
		{
			// The filters call ToLower on the text fields, so none is left null.
			foreach (var property in typeof(Player).GetProperties().Where(p => p.CanWrite && p.PropertyType == typeof(string)))
			{
				if (property.GetValue(player, null) == null)
				{
					property.SetValue(player, string.Empty, null);
				}
			}
			// One cell per column. Columns not set here (ping, update status, log) still exist as
			// empty sub-items, so Cell and SetCell can index them.
			var cells = Enumerable.Repeat(string.Empty, view.IpList.Columns.Count).ToArray();
			cells[IpListColumns.Check] = player.Check;
			cells[IpListColumns.IpAddress] = player.IpAddress;
			cells[IpListColumns.AdminPassword] = player.PasswordAlias;
			cells[IpListColumns.PackageId] = player.VersionInfo;
			cells[IpListColumns.Description] = player.Description;
			cells[IpListColumns.StoreName] = player.StoreName;
			cells[IpListColumns.PlayerType] = player.PlayerType;
			cells[IpListColumns.Notes] = player.Notes;
			// The row holds this very Player. Code that changes a row's cells must change the
			// Player too, as SetCheck, SetPackageId and UpdatePasswordAliases do.
			view.IpList.Items.Add(new ListViewItem(cells) { Tag = player });
		}

		public void SetPlayers(PlayerList filterPlayers)
		{
			BeginPlayerUpdate();
			DeleteAllPlayers();
			foreach (var player in filterPlayers)
			{
				AddPlayer(player);
			}
			EndPlayerUpdate();
		}

		public PlayerList GetPlayers()
		{
			return PlayersOf(Rows);
		}

		public PlayerList GetAllSelectedPlayers()
		{
			return PlayersOf(Rows.Where(row => Cell(row, IpListColumns.Check) == Resources.One));
		}

		public PlayerList GetAllPlayersReadyForUpdate()
		{
			return PlayersOf(Rows.Where(row => Cell(row, IpListColumns.Check) == Resources.One
			                                   && Cell(row, IpListColumns.UpdateStatus) == Resources.ReadyToBeUpdated));
		}

		public PlayerList GetSuccessfullyUpdatedPlayers()
		{
			return PlayersOf(Rows.Where(row => Cell(row, IpListColumns.UpdateStatus) == Resources.Success));
		}

		public PlayerList GetUnsuccessfullyUpdatedPlayers()
		{
			// An error status starts with the Error text and may carry more after it.
			return PlayersOf(Rows.Where(row => Cell(row, IpListColumns.UpdateStatus).StartsWith(Resources.Error)));
		}

		public PlayerList GetHighlightedPlayers()
		{
			return PlayersOf(HighlightedRows);
		}

		public void DeleteAllPlayers()
		{
			view.IpList.Items.Clear();
		}

		///<summary>
		///   The deleted players also leave the controller's unfiltered list, from which each
		///   filter change rebuilds the grid.
		///</summary>
		public void DeleteSelectedIps()
		{
			// Done before the rows go, because the highlighted players are read from the
			// highlighted rows.
			FilterPlayers?.RemoveAll(GetHighlightedPlayers().Contains);
			RemoveRows(HighlightedRows);
		}

		public void DeleteNonUpdateableIpItems()
		{
			// Rows with any other status, including an empty one, are removed.
			RemoveRows(Rows.Where(row => Cell(row, IpListColumns.UpdateStatus) != Resources.ReadyToBeUpdated));
		}

		public void BeginPlayerUpdate()
		{
			view.IpList.BeginUpdate();
		}

		public void EndPlayerUpdate()
		{
			view.IpList.EndUpdate();
		}

		public void InvalidateIpList()
		{
			view.IpList.Invalidate();
		}

		public bool HasIpAddresses()
		{
			return PlayerCount > 0;
		}

		public bool ListContainsIpAddress(string ip)
		{
			return FindRow(ip) != null;
		}

		public string GetLastIpAddress()
		{
			return PlayerCount > 0 ? Cell(Rows.Last(), IpListColumns.IpAddress) : string.Empty;
		}

		public string GetNextIpAddressAwaitingUpdate()
		{
			// The first awaiting row in list order; the result is empty when no row is awaiting.
			var row = Rows.FirstOrDefault(item => Cell(item, IpListColumns.UpdateStatus) == Resources.AwaitingUpdate);
			return row != null ? Cell(row, IpListColumns.IpAddress) : string.Empty;
		}

		#endregion

		#region Selecting and highlighting

		public void SelectAllIpAddresses()
		{
			SetCheck(Rows, Resources.One);
		}

		public void DeselectAllIpAddresses()
		{
			SetCheck(Rows, Resources.Zero);
		}

		public void SelectHighlightedIpAddresses()
		{
			SetCheck(HighlightedRows, Resources.One);
		}

		public void DeselectHighlightedIpAddresses()
		{
			SetCheck(HighlightedRows, Resources.Zero);
		}

		public void HighlightAllIpAddresses()
		{
			foreach (var row in Rows)
			{
				row.Selected = true;
			}
		}

		public void HighlightIpAddress(string ip)
		{
			var row = FindRow(ip);
			if (row != null)
			{
				row.Selected = true;
				row.EnsureVisible();
			}
		}

		public void HighlightOnePlayer(string ipAddress)
		{
			ClearAllPlayerHighlights();
			HighlightIpAddress(ipAddress);
		}

		public void ClearAllPlayerHighlights()
		{
			view.IpList.SelectedItems.Clear();
		}

		public List<string> SelectedUpdateStatuses()
		{
			return HighlightedRows.Select(row => Cell(row, IpListColumns.UpdateStatus)).ToList();
		}

		///<summary>
		///   Puts the chosen alias and its password onto the highlighted rows.
		///</summary>
		public void UpdatePasswordAliases()
		{
			foreach (var row in HighlightedRows)
			{
				row.SubItems[IpListColumns.AdminPassword].Text = AdminPasswordAlias;
				// Cell and Player both change, so the Tag stays in step with the row.
				PlayerOf(row).PasswordAlias = AdminPasswordAlias;
				PlayerOf(row).Password = AdminPassword;
			}
		}

		#endregion

		#region Cells by ip address

		public void SetPingResponse(string ip, PingResult pingResult)
		{
			SetCell(ip, IpListColumns.PingStatus, pingResult.ToString());
		}

		/// <summary>
		///    An empty ping cell reads as Failed.
		/// </summary>
		public PingResult GetPingResponse(string ip)
		{
			var text = GetCell(ip, IpListColumns.PingStatus);
			return text == string.Empty ? PingResult.Failed : Enum<PingResult>.Parse(text);
		}

		public bool PingIsSuccessful(string ip)
		{
			return GetPingResponse(ip) == PingResult.Success;
		}

		public void SetPackageId(string ip, string packageId)
		{
			var row = FindRow(ip);
			if (row != null)
			{
				SetPackageId(row, packageId);
			}
		}

		public string GetPackageId(string ip)
		{
			return GetCell(ip, IpListColumns.PackageId);
		}

		public void DisplayUpdateStatus(string ip, string status)
		{
			SetCell(ip, IpListColumns.UpdateStatus, status);
			// The monitor runs on the window's thread, so the window is let paint the status now.
			Application.DoEvents();
		}

		public void InvokeDisplayUpdateStatus(string ip, string status)
		{
			// Invoke waits until the window's thread has shown the status.
			if (view.InvokeRequired)
			{
				view.Invoke(new Action(() => DisplayUpdateStatus(ip, status)));
			}
			else
			{
				DisplayUpdateStatus(ip, status);
			}
		}

		public void DisplayUpdateException(string ip, string message)
		{
			SetCell(ip, IpListColumns.UpdateStatus, message);
		}

		public string GetUpdateStatus(string ipAddress)
		{
			return GetCell(ipAddress, IpListColumns.UpdateStatus);
		}

		/// <summary>
		///    The PowerShell status shares the update status column.
		/// </summary>
		public void SetPowershellStatus(string ipAddress, string powershellStatus)
		{
			SetCell(ipAddress, IpListColumns.UpdateStatus, powershellStatus);
		}

		public string GetPowershellStatus(string ipAddress)
		{
			return GetCell(ipAddress, IpListColumns.UpdateStatus);
		}

		/// <summary>
		///    Shows the text of the resource named like the enum member.
		/// </summary>
		public void SetPackageIdSuccess(string ip, PackageIdSuccess idSuccess)
		{
			SetCell(ip, IpListColumns.UpdateStatus, Resources.ResourceManager.GetString(idSuccess.ToString(), Resources.Culture));
		}

		public void SetUpdateStatusToAwaitingUpdate(PlayerList players)
		{
			foreach (var player in players)
			{
				SetCell(player.IpAddress, IpListColumns.UpdateStatus, Resources.AwaitingUpdate);
			}
		}

		public void ClearPingStatusColumn()
		{
			ClearColumn(IpListColumns.PingStatus);
		}

		public void ClearPackageIdColumn()
		{
			foreach (var row in Rows)
			{
				SetPackageId(row, string.Empty);
			}
		}

		public void ClearUpdateStatusColumn()
		{
			ClearColumn(IpListColumns.UpdateStatus);
		}

		#endregion

		#region Log files

		/// <summary>
		///    The log column holds the path of each player's fetched log for the chosen update,
		///    where that file exists.
		/// </summary>
		public void UpdateLogButtons()
		{
			foreach (var row in Rows)
			{
				// With no update chosen the path is empty. File.Exists is false for it, so every
				// log cell is cleared.
				var path = UpdateFile == null ? string.Empty : Utils.LogPath(UpdateFile.UpdateId, Cell(row, IpListColumns.IpAddress));
				row.SubItems[IpListColumns.Log].Text = File.Exists(path) ? path : string.Empty;
			}
			view.GetLogFilesButton.Enabled = UpdateFile != null;
		}

		public void DeleteLogFiles()
		{
			foreach (var row in Rows)
			{
				// An empty cell fails File.Exists, so such a row is only cleared.
				var path = Cell(row, IpListColumns.Log);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				row.SubItems[IpListColumns.Log].Text = string.Empty;
			}
		}

		public void ShowLogWindows(string logPath)
		{
			// A path that names no well-formed xml file is not well-formed xml either.
			if (!XmlWellFormedChecker.IsWellFormed(logPath))
			{
				ShowMessage(Resources.LogFileIsNotAvailable, Resources.LogFile);
				return;
			}
			// Finds the row so its ip can be shown in the log window; a path that no row holds
			// leaves the ip empty.
			var row = Rows.FirstOrDefault(item => Cell(item, IpListColumns.Log) == logPath);
			using (var logView = new UpdateLogView())
			{
				logView.Ip = row != null ? Cell(row, IpListColumns.IpAddress) : string.Empty;
				logView.UpdateId = UpdateFile?.UpdateId;
				logView.LogXml = File.ReadAllText(logPath);
				logView.ShowDialog(view);
			}
		}

		#endregion

		#region The rest of the window

		public void UpdateColumnWidths()
		{
			var importColumns = new[] { view.DescriptionColumn, view.StoreNameColumn, view.PlayerTypeColumn, view.NotesColumn };
			var fixedColumns = new[] { view.CheckColumn, view.LogColumn };
			// Columns that share the free width: all but check and log, and the import columns
			// only in Import mode.
			var shared = view.IpList.Columns.Cast<ColumnHeader>()
			                 .Where(column => !fixedColumns.Contains(column)
			                                  && (displayMode == DisplayMode.Import || !importColumns.Contains(column)))
			                 .ToList();
			if (displayMode != DisplayMode.Import)
			{
				foreach (var column in importColumns)
				{
					// Outside Import mode the import columns are hidden at width 0; in Import mode
					// they take a share below.
					column.Width = 0;
				}
			}
			// Room left after the vertical scroll bar and the fixed columns. For example, 800 - 17
			// - (30 + 50) = 703, split over 5 shared columns, gives 140 each; integer division
			// leaves the 3 spare pixels unused.
			var width = view.IpList.ClientSize.Width - SystemInformation.VerticalScrollBarWidth
			            - fixedColumns.Sum(column => column.Width);
			foreach (var column in shared)
			{
				column.Width = width / shared.Count;
			}
		}

		public void UpdateCurrentIpListPath()
		{
			view.CurrentIpListLabel.Text = ManagerSettings.CurrentIpListPath;
		}

		public void UpdateSelectedUpdateDisplay()
		{
			view.UpdateIdLabel.Text = UpdateFile?.UpdateId ?? string.Empty;
			view.TypeLabel.Text = UpdateFile?.Type ?? string.Empty;
			view.DescriptionLabel.Text = UpdateFile?.Description ?? string.Empty;
			view.TargetLabel.Text = GetTargetPackageIds();
			UpdatePingButtonEnabledState();
		}

		public string GetTargetPackageIds()
		{
			return UpdateFile?.TargetPackageIDs ?? string.Empty;
		}

		public void UpdateSaveEnabledState(bool isDirty)
		{
			view.SaveButton.Enabled = isDirty;
		}

		public void UpdatePingButtonEnabledState()
		{
			view.CheckPlayersButton.Enabled = HasIpAddresses() && UpdateFile != null;
		}

		public void UpdateUpdatePlayersButtonEnabledState()
		{
			view.UpdateButton.Enabled = GetAllPlayersReadyForUpdate().Count > 0;
		}

		public void UpdateDeleteIpButtonState()
		{
			view.DeleteIpButton.Enabled = view.IpList.SelectedItems.Count > 0;
		}

		public void UpdateUpdateAliasButtonState()
		{
			view.UpdateAliasButton.Enabled = view.IpList.SelectedItems.Count > 0;
		}

		/// <summary>
		///    Keeps the state of every button of the window and disables them for the update.
		/// </summary>
		public void SaveButtonEnabledStates()
		{
			// Buttons also reaches nested containers, so buttons on tab pages are kept and
			// disabled as well.
			buttonStates = Buttons(view).ToDictionary(button => button, button => button.Enabled);
			foreach (var button in buttonStates.Keys)
			{
				button.Enabled = false;
			}
		}

		public void RestoreButtonEnabledStates()
		{
			// Sets each button back to what it was at the last save, whatever has changed it
			// since.
			foreach (var state in buttonStates)
			{
				state.Key.Enabled = state.Value;
			}
		}

		public void UpdateIpAddressFilterItems(List<string> items)
		{
			FillCombo(view.IpAddressFilterCombo, items);
		}

		public void UpdateStoreNameFilterItems(List<string> items)
		{
			FillCombo(view.StoreNameFilterCombo, items);
		}

		public void UpdatePlayerTypeFilterItems(List<string> items)
		{
			FillCombo(view.PlayerTypeFilterCombo, items);
		}

		public void UpdatePackageIdFilterItems(List<string> items)
		{
			FillCombo(view.PackageIdFilterCombo, items);
		}

		public void UpdateSelectedFilterItems(List<string> items)
		{
			FillCombo(view.SelectedFilterCombo, items);
		}

		public bool IsControlA(bool control, int code)
		{
			return control && code == (int)Keys.A;
		}

		public bool IsDeleteKey(int code)
		{
			return code == (int)Keys.Delete;
		}

		public void ShowWaitCursor()
		{
			view.Cursor = Cursors.WaitCursor;
		}

		public void ShowDefaultCursor()
		{
			view.Cursor = Cursors.Default;
		}

		#endregion

		#region Dialogs

		public void ShowMessage(string text, string caption)
		{
			MessageBox.Show(view, text, caption);
		}

		public bool QuerySaveChanges()
		{
			return MessageBox.Show(view, Resources.ChangesMade, view.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		public void ShowValidateFailureList(PlayerList validateFailureList)
		{
			var text = new StringBuilder();
			text.AppendLine("These players failed validation and were not imported:");
			foreach (var player in validateFailureList)
			{
				text.AppendLine(player.IpAddress + "\t" + player.Description);
			}
			ShowMessage(text.ToString(), "Import IP Addresses");
		}

		public bool LoadIpList()
		{
			using (var dialog = new OpenFileDialog { Title = Resources.OpenIPList })
			{
				return ChooseIpListPath(dialog);
			}
		}

		public bool SaveIpListAs()
		{
			using (var dialog = new SaveFileDialog { Title = Resources.SaveIPListAs })
			{
				return ChooseIpListPath(dialog);
			}
		}

		public UpdateFile SelectUpdateFile(IUpdateFileList updateFileList)
		{
			using (var updateFileView = new UpdateFileView { UpdateFileList = updateFileList })
			{
				return updateFileView.ShowDialog(view) == DialogResult.OK ? updateFileView.UpdateFile : null;
			}
		}

		public void LaunchComponentVersionsDialog()
		{
			if (UpdateFile != null)
			{
				using (var componentVersionsView = new ComponentVersionsView { UpdateId = UpdateFile.UpdateId })
				{
					componentVersionsView.ShowDialog(view);
				}
			}
		}

		public void LaunchOptionsDialog()
		{
			using (var optionsView = new OptionsView(new Options()))
			{
				optionsView.ShowDialog(view);
			}
		}

		#endregion

		#region Implementation

		private IEnumerable<ListViewItem> Rows => view.IpList.Items.Cast<ListViewItem>();

		private IEnumerable<ListViewItem> HighlightedRows => view.IpList.SelectedItems.Cast<ListViewItem>();

		private static Player PlayerOf(ListViewItem row)
		{
			return (Player)row.Tag;
		}

		private static PlayerList PlayersOf(IEnumerable<ListViewItem> rows)
		{
			var list = new PlayerList();
			// The list holds the rows' own Player objects, so changes to them reach the rows'
			// players.
			list.AddRange(rows.Select(PlayerOf));
			return list;
		}

		private static string Cell(ListViewItem row, int column)
		{
			return row.SubItems[column].Text;
		}

		private ListViewItem FindRow(string ip)
		{
			// Returns the first row with that address. Adding by hand refuses a duplicate, so such
			// an address names at most one row.
			return Rows.FirstOrDefault(row => Cell(row, IpListColumns.IpAddress) == ip);
		}

		private string GetCell(string ip, int column)
		{
			var row = FindRow(ip);
			return row != null ? Cell(row, column) : string.Empty;
		}

		private void SetCell(string ip, int column, string text)
		{
			var row = FindRow(ip);
			if (row != null)
			{
				row.SubItems[column].Text = text;
			}
		}

		private void ClearColumn(int column)
		{
			foreach (var row in Rows)
			{
				row.SubItems[column].Text = string.Empty;
			}
		}

		private void RemoveRows(IEnumerable<ListViewItem> rows)
		{
			// Copied first, because removing rows changes Items and SelectedItems while they would
			// be enumerated.
			foreach (var row in rows.ToList())
			{
				view.IpList.Items.Remove(row);
			}
		}

		private static void SetCheck(IEnumerable<ListViewItem> rows, string check)
		{
			foreach (var row in rows)
			{
				row.SubItems[IpListColumns.Check].Text = check;
				PlayerOf(row).Check = check;
			}
		}

		private static void SetPackageId(ListViewItem row, string packageId)
		{
			row.SubItems[IpListColumns.PackageId].Text = packageId;
			PlayerOf(row).VersionInfo = packageId;
		}

		private static void FillCombo(ComboBox combo, List<string> items)
		{
			combo.Items.Clear();
			// AddRange takes object[], hence the cast.
			combo.Items.AddRange(items.Cast<object>().ToArray());
		}

		private static IEnumerable<Button> Buttons(Control parent)
		{
			return parent.Controls.OfType<Button>().Concat(parent.Controls.Cast<Control>().SelectMany(Buttons));
		}

		/// <summary>
		///    On OK the chosen folder and file name become the current ip list path.
		/// </summary>
		private bool ChooseIpListPath(FileDialog dialog)
		{
			dialog.Filter = Resources.IPListFilesXmlXmlAllFiles;
			dialog.FileName = Resources.IpListXml;
			dialog.InitialDirectory = Path.GetFullPath(IpListFolder);
			// On Cancel the current ip list path stays as it was.
			if (dialog.ShowDialog(view) != DialogResult.OK)
			{
				return false;
			}
			ManagerSettings.CurrentIpListFolder = Path.GetDirectoryName(dialog.FileName);
			ManagerSettings.CurrentIpListFileName = Path.GetFileName(dialog.FileName);
			return true;
		}

		#endregion
	}
}
