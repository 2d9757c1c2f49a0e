using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Unity;
using Updater.Manager.Classes;
using Updater.Manager.Enums;
using Updater.Manager.Forms;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Manager.Settings;
using Updater.Utilities;
using Updater.Data;

namespace Updater.Manager.App
{
	public class Controller : IController
	{
		private string ipAddressFilter;
		private IModel model;
		private string packageIdFilter;
		private IPingService pingService;
		private string playerTypeFilter;
		private IPresenter presenter;
		private string storeNameFilter;
		private UpdateFile updateFile;
		private IUpdateFileList updateFileList;
		private IUpdateMonitor updateMonitor;
		private string checkFilter;
		private string selectedFilter;
		private int totalDone;
		private PlayerList filterPlayers = new PlayerList();

		public Controller()
		{
			InitializeSubFolders();
			InitializeDataProviders();
		}

		/// <summary>
		///    Ensures that subfolders in c:\Data\Updater exist.
		/// </summary>
		private void InitializeSubFolders()
		{
			EnsureFolder(@"C:\Data\Updater");
			EnsureFolder(@"C:\Data\Updater\IPLists");
			EnsureFolder(@"C:\Data\Updater\Logs");
			EnsureFolder(@"C:\Data\Updater\Settings");
			EnsureFolder(@"C:\Data\Updater\Updates");
			EnsureFolder(@"C:\Data\Updater\Batch");
			EnsureFolder(@"C:\Data\Updater\PSExecTest");
		}

		private void EnsureFolder(string folder)
		{
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}

		/// <summary>
		///    Ensures that a data providers xml file exists.
		/// </summary>
		private void InitializeDataProviders()
		{
			// A default provider file is written only when none exists, and an edited file is
			// never overwritten.
			var dataProvidersFile = @"C:\Data\Updater\Settings\DataProviders.xml";
			if (!File.Exists(dataProvidersFile))
			{
				using (var writer = new StreamWriter(dataProvidersFile))
				{
					writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n" +
					             "<Providers>\r\n" +
					             "  <Provider Name=\"Firebird\" Assembly=\"Updater.Firebird.dll\" DataPath=\"C:\\Data\\Composer\\Database.gdb\"/>\r\n" +
					             "</Providers>");
				}
			}
		}

		public IPresenter Presenter => presenter;

		#region IController Members

		public void AddIpAddress()
		{
			var ip = presenter.IpEditText;
			if (!IsValidIpAddress(ip))
			{
				presenter.ShowMessage(Resources.InvalidIpAddressFormat, Resources.InvalidInput);
			}
			else if (presenter.ListContainsIpAddress(ip))
			{
				presenter.ShowMessage(Resources.IPAddressIsAlreadyInTheList, Resources.InvalidInput);
			}
			else
			{
				presenter.AddPlayer(ip);
			}
			presenter.IpEditText = string.Empty;
			UpdateButtonsEnabledState();
		}

		public void AddNextIpAddress()
		{
			if (presenter.HasIpAddresses())
			{
				var lastIpAddress = presenter.GetLastIpAddress();
				var found = true;
				while (presenter.ListContainsIpAddress(lastIpAddress))
				{
					//Build the next ip address in the series
					var chunks = lastIpAddress.Split('.');
					// Only the last octet is stepped, so the search never carries into the third
					// octet.
					var val = Convert.ToByte(chunks[3]);

					// At 255 the search gives up and nothing is added. The byte cast below can
					// therefore never wrap to 0.
					if (val == byte.MaxValue)
					{
						//Max reached, ie .255 - this is the highest we can go
						found = false;
						break;
					}

					val = (byte)(val + 1);
					chunks[3] = val.ToString();

					var sb = new StringBuilder();
					foreach (var chunk in chunks)
					{
						sb.Append(chunk).Append(".");
					}
					sb.Remove(sb.Length - 1, 1);

					lastIpAddress = sb.ToString();
				}
				if (found)
				{
					presenter.AddPlayer(lastIpAddress);
					UpdateButtonsEnabledState();
				}
			}
		}

		public void BuildIpAddressRange()
		{
			var ipAddress1 = presenter.RangeFromIp;
			var ipAddress2 = presenter.RangeToIp;

			// The non-short-circuit & validates both ends, but the result is the same as &&.
			if (IsValidIpAddress(ipAddress1) & IsValidIpAddress(ipAddress2))
			{
				var currentIpNumber = Math.Min(ipAddress1.IpAddressToNumber(), ipAddress2.IpAddressToNumber());
				var finishIpNumber = Math.Max(ipAddress1.IpAddressToNumber(), ipAddress2.IpAddressToNumber());

				while (currentIpNumber <= finishIpNumber)
				{
					var ip = currentIpNumber.NumberToIpAddress();
					if (!presenter.ListContainsIpAddress(ip))
					{
						presenter.AddPlayer(ip);
					}
					currentIpNumber++;
				}
			}
			// Both range boxes are cleared even when validation failed, and no message is shown in
			// that case.
			presenter.RangeFromIp = string.Empty;
			presenter.RangeToIp = string.Empty;

			UpdateButtonsEnabledState();
		}

		public void BuildIpListPopupMenu(ToolStripItemCollection items)
		{
			items.Clear();

			var selectedStatuses = presenter.SelectedUpdateStatuses();
			var incompatibleIpIsSelected = selectedStatuses.Contains(Resources.IncompatiblePlayer);
			switch (presenter.DisplayMode)
			{
				case DisplayMode.Normal:
					items.Add("Select Highlighted", null, SelectHighlightedHandler);
					items.Add("Deselect Highlighted", null, DeselectHighlightedHandler);
					items.Add("-");
					items.Add("Select All", null, SelectAllHandler);
					items.Add("Deselect All", null, DeselectAllHandler);
					if (incompatibleIpIsSelected)
					{
						items.Add("-");
						items.Add("Override Incompatible Players", null, OverrideIncompatiblePlayers);
					}
					items.Add("-");
					items.Add("Export PSExec test batch file", null, PSExecBatchFileHandler);
					break;

				case DisplayMode.Import:
					items.Add("Select Highlighted", null, SelectHighlightedHandler);
					items.Add("Deselect Highlighted", null, DeselectHighlightedHandler);
					items.Add("-");
					items.Add("Select All", null, SelectAllHandler);
					items.Add("Deselect All", null, DeselectAllHandler);
					if (incompatibleIpIsSelected)
					{
						items.Add("-");
						items.Add("Override Incompatible Players", null, OverrideIncompatiblePlayers);
					}
					break;
			}
		}

		private void PSExecBatchFileHandler(object sender, EventArgs e)
		{
			using (var writer = new StreamWriter(@"C:\Data\Updater\PSExecTest\PSexecTest.bat"))
			{
				writer.WriteLine("@echo off");
				foreach (var player in presenter.GetPlayers().Where(p => p.Check == Resources.One))
				{
					writer.WriteLine(
						$"psexec /accepteula \\\\{player.IpAddress} -u Administrator -p PASSWORD_PLACEHOLDER -n 500 -c -f -i -s  C:\\Data\\Updater\\PSExecTest\\ViewVersion.exe");
				}
			}
		}

		private void OverrideIncompatiblePlayers(object sender, EventArgs e)
		{
			foreach (var player in presenter.GetHighlightedPlayers())
			{
				if (presenter.GetUpdateStatus(player.IpAddress) == Resources.IncompatiblePlayer)
				{
					presenter.SetPackageIdSuccess(player.IpAddress, PackageIdSuccess.ReadyToBeUpdated);
				}
			}
			presenter.UpdateUpdatePlayersButtonEnabledState();
		}

		public void CheckTargetPlayers(bool doPowershellCheck, bool doClearUpdateStatus)
		{
			ShowWaitCursor();
			try
			{
				// Package ids are always cleared before re-pinging, so stale values never survive
				// a check. GetPlayerPackageIds only refills the rows that pinged successfully.
				presenter.ClearPackageIdColumn();
				if (doClearUpdateStatus)
				{
					presenter.ClearUpdateStatusColumn();
				}
				presenter.UpdateUpdatePlayersButtonEnabledState();
				// The order matters. Ping results gate the package id fetch, and both ping and
				// PowerShell status gate the validity check.
				PingTargetPlayers();
				GetPlayerPackageIds();
				if (doPowershellCheck)
				{
					CheckPowershellStatus();
					CheckPackageIdValidity();
					presenter.UpdateUpdatePlayersButtonEnabledState();
				}
				else
				{
					presenter.UpdatePackageIdFilterItems(GetPackageIdFilterItems());
				}
			}
			finally
			{
				ShowDefaultCursor();
			}
		}

		///<summary>
		///   Save any work in the current list and set up for new one.
		///</summary>
		public void CreateNewIplist()
		{
			// Unsaved content is saved first. With no current path, the Save As prompt is shown, and
			// cancelling it keeps the list.
			if (presenter.PlayerCount > 0)
			{
				Save();
				if (IsIpListDirty())
				{
					return;
				}
			}
			ManagerSettings.CurrentIpListFileName = string.Empty;
			ManagerSettings.CurrentIpListFolder = string.Empty;
			presenter.DeleteAllPlayers();
			presenter.UpdateCurrentIpListPath();
		}

		public void DeleteIpEntries()
		{
			presenter.DeleteSelectedIps();
			UpdateButtonsEnabledState();
		}

		/// <summary>
		///    Deletes items that are not updateable, such as incompatible or not compatible results etc.
		/// </summary>
		public void DeleteNonUpdateableIpItems()
		{
			presenter.DeleteNonUpdateableIpItems();
			UpdateButtonsEnabledState();
		}

		public void DisplayComponentVersions()
		{
			presenter.LaunchComponentVersionsDialog();
		}

		/// <summary>
		///    Gets a collection (list) of the players in the grid.
		/// </summary>
		/// <returns>List of player objects.</returns>
		public PlayerList GetPlayerList()
		{
			return presenter.GetPlayers();
		}

		///<summary>
		///   Loads players from an external source and puts them in the list.
		///</summary>
		public void ImportIpAddresses()
		{
			presenter.BeginPlayerUpdate();
			ShowWaitCursor();
			try
			{
				//Get players from db
				var data = new UpdaterData();

				var sql = SqlQueries.FirebirdComposerPlayer;
				var fieldMap = data.BuildFieldMap<Player>(new[] { Resources.Description, Resources.IpAddress });

				var players = data.GetData<Player>(ProviderName.Firebird, sql, fieldMap);
				//Validate
				var failures = new PlayerList();
				foreach (var player in players)
				{
					// Imported players start unselected.
					player.Check = "0";
					if (Validate(player))
					{
						player.Password = presenter.AdminPassword;
						player.PasswordAlias = presenter.AdminPasswordAlias;
						presenter.AddPlayer(player);
					}
					else
					{
						failures.Add(player);
					}
				}
				if (failures.Count > 0)
				{
					presenter.ShowValidateFailureList(failures);
				}
			}
			finally
			{
				presenter.EndPlayerUpdate();
				ShowDefaultCursor();
			}
		}

		/// <summary>
		///    Gets or sets the Update file metadata. When the UpdateFile is set,
		///    the update display is also changed to display the new update.
		/// </summary>
		/// <value></value>
		public UpdateFile UpdateFile
		{
			get { return updateFile; }
			set
			{
				updateFile = value;
				presenter.UpdateFile = updateFile;
				presenter.UpdateSelectedUpdateDisplay();
			}
		}

		public void InitializeUpdateFile()
		{
			updateFile = updateFileList.MostRecentUpdate();
			presenter.UpdateFile = updateFile;
			presenter.UpdateSelectedUpdateDisplay();
		}

		#region Injected services

		[InjectionMethod]
		public void InjectModel(IModel model)
		{
			this.model = model;
		}

		[InjectionMethod]
		public void InjectPingService(IPingService pingService)
		{
			this.pingService = pingService;
		}

		[InjectionMethod]
		public void InjectPresenter(IPresenter presenter)
		{
			// Initialize runs before FilterPlayers is assigned, so the presenter gets the shared
			// filter list only after its own setup.
			this.presenter = presenter;
			this.presenter.Initialize();
			this.presenter.FilterPlayers = filterPlayers;
		}

		[InjectionMethod]
		public void InjectUpdateFileList(IUpdateFileList updateFileList)
		{
			this.updateFileList = updateFileList;
		}

		[InjectionMethod]
		public void InjectUpdateMonitor(IUpdateMonitor updateMonitor)
		{
			this.updateMonitor = updateMonitor;
		}

		#endregion

		public void LaunchOptionsDialog()
		{
			presenter.LaunchOptionsDialog();
		}

		///<summary>
		///   Prompt for the user to select a list to be opened. 
		///</summary>
		public void LoadIpList()
		{
			var answer = presenter.LoadIpList();
			if (answer)
			{
				presenter.UpdateCurrentIpListPath();
				model.LoadIpList();
			}
		}

		/// <summary>
		///    Loads a player list such as when the ip list is loaded from a file pertaining to with that
		///    player list.
		/// </summary>
		/// <param name="playerList">collection from which to populate the player grid.</param>
		public void LoadPlayerList(PlayerList playerList)
		{
			presenter.DeleteAllPlayers();
			foreach (var player in playerList)
			{
				presenter.AddPlayer(player);
			}
			UpdateButtonsEnabledState();
		}

		public UpdateFile MostRecentUpdate()
		{
			return updateFileList.MostRecentUpdate();
		}

		/// <summary>
		///    Returns the next ip address - used by the update monitor to only
		///    show one update status hyperlink at a time.
		/// </summary>
		/// <returns>Ip address string, or an empty string if no more ip addresses.</returns>
		public string NextIpAddressAwaitingUpdate()
		{
			return presenter.GetNextIpAddressAwaitingUpdate();
		}

		public void PositionControlsAfterResize()
		{
			presenter.UpdateColumnWidths();
		}

		///<summary>
		///   Processes the ip edit key press.
		///</summary>
		///<param name="key">the key.</param>
		///<returns>true, if enter key was pressed and a new ip address was added.</returns>
		public bool ProcessIpEditKeyPress(char key)
		{
			var result = false;
			if (key == '\r')
			{
				if (presenter.IpEditText == string.Empty)
				{
					AddNextIpAddress();
				}
				else
				{
					AddIpAddress();
				}
				UpdateButtonsEnabledState();
				result = true;
			}
			return result;
		}

		/// <summary>
		///    Processes key ups in the ip grid.
		/// </summary>
		/// <param name="control">true if the ctrl key is pressed:</param>
		/// <param name="code">the key pressed.</param>
		/// <returns>true, if the key was processed by this handler.</returns>
		public bool ProcessIpListKeyUp(bool control, int code)
		{
			var result = false;
			if (presenter.IsControlA(control, code))
			{
				presenter.HighlightAllIpAddresses();
				result = true;
			}
			else if (presenter.IsDeleteKey(code))
			{
				DeleteIpEntries();
				result = true;
			}
			return result;
		}

		public void QuerySaveChanges()
		{
			if (IsIpListDirty())
			{
				var save = presenter.QuerySaveChanges();
				if (save)
				{
					Save();
				}
			}
		}

		///<summary>
		///   Saves the list of Ip Addresses. If no ip list has been loaded,
		///   prompt for the filespec first, and then save.
		///</summary>
		public void Save()
		{
			// An empty path means no list was opened or saved yet, so the user is prompted for a
			// file.
			if (ManagerSettings.CurrentIpListPath == string.Empty)
			{
				SaveIpListAs();
			}
			else
			{
				SaveIpList();
			}
		}

		///<summary>
		///   Saves the list of ip addresses to a file.
		///</summary>
		public void SaveIpList()
		{
			model.PlayerList = presenter.GetPlayers();
			model.SaveIpList();

			presenter.UpdateCurrentIpListPath();
			presenter.UpdateSaveEnabledState(IsIpListDirty());
		}

		///<summary>
		///   Prompts for a file, if File Open for Save approved
		///   then the save is carried out to the new filename.
		///</summary>
		public void SaveIpListAs()
		{
			if (presenter.SaveIpListAs())
			{
				SaveIpList();
			}
		}

		///<summary>
		///   Display the select update form.
		///</summary>
		public void SelectUpdateFile()
		{
			if (!UpdateFilesArePresent())
			{
				MessageBox.Show(@"Updater Manager cannot find any update files. " + Environment.NewLine +
				                @"Please ensure that any update files are copied to C:\Data\Updater\Updates" + Environment.NewLine +
				                "before the Select Update is clicked", "Missing Update Files");
				return;
			}
			var selectedFile = presenter.SelectUpdateFile(updateFileList);
			if (selectedFile != null)
			{
				updateFile = selectedFile;
				presenter.UpdateFile = updateFile;
				presenter.UpdateSelectedUpdateDisplay();
				presenter.ClearPingStatusColumn();
				presenter.ClearUpdateStatusColumn();
				presenter.UpdateUpdatePlayersButtonEnabledState();
				presenter.DeleteLogFiles();
				presenter.UpdateLogButtons();
				presenter.UpdatePingButtonEnabledState();
			}
		}

		private bool UpdateFilesArePresent()
		{
			// Only .exe files in the update folder count as available updates.
			var updateFiles = Directory.GetFiles(updateFileList.FilePath, "*.exe");
			return updateFiles.Count() > 0;
		}

		public void SetUpdateStatusToAwaitingUpdate(PlayerList players)
		{
			presenter.SetUpdateStatusToAwaitingUpdate(players);
		}

		public void ShowDefaultCursor()
		{
			presenter.ShowDefaultCursor();
		}

		public void ShowWaitCursor()
		{
			presenter.ShowWaitCursor();
		}

		#region Filtering

		public void StartFiltering()
		{
			// The grid contents become the new unfiltered base before the grid is emptied and
			// refilled through the current filters.
			filterPlayers = presenter.GetPlayers();
			presenter.FilterPlayers = filterPlayers;
			presenter.DeleteAllPlayers();
			FilterPlayers();
		}

		#endregion

		public void SwitchToImportDisplayMode()
		{
			presenter.DisplayMode = DisplayMode.Import;
		}


		public void SwitchToNormalDisplayMode()
		{
			presenter.DisplayMode = DisplayMode.Normal;
		}

		public void UpdateDeleteIpButtonState()
		{
			presenter.UpdateDeleteIpButtonState();
		}

		#region Filtering

		public void UpdateFilterItems()
		{
			presenter.UpdateSelectedFilterItems(GetSelectedFilterItems());
			presenter.UpdateIpAddressFilterItems(GetIpAddressFilterItems());
			presenter.UpdateStoreNameFilterItems(GetStoreNameFilterItems());
			presenter.UpdatePlayerTypeFilterItems(GetPlayerTypeFilterItems());
			presenter.UpdatePackageIdFilterItems(GetPackageIdFilterItems());
		}

		public void UpdateIpAddressFilter(string ipAddressFilter, bool doFilter)
		{
			this.ipAddressFilter = ipAddressFilter;
			if (doFilter)
			{
				FilterPlayers();
			}
		}

		public void UpdatePackageIdFilter(string packageIdFilter, bool doFilter)
		{
			this.packageIdFilter = packageIdFilter;
			if (doFilter)
			{
				FilterPlayers();
			}
		}

		#endregion


		///<summary>
		///   Update any player password entries according to the user setting,
		///   this may entail getting passwords for new ip's from options dialog,
		///   or changing password for all existing ip addresses in the list.
		///</summary>
		public void UpdatePasswordAliases()
		{
			presenter.UpdatePasswordAliases();
		}

		///<summary>
		///   Update the marked player's fiels.
		///</summary>
		public void UpdatePlayers()
		{
			ShowWaitCursor();
			try
			{
				presenter.SaveButtonEnabledStates();
				UpdatePlayersInternal();
			}
			finally
			{
				presenter.RestoreButtonEnabledStates();
				ShowDefaultCursor();
			}
		}

		/// <summary>
		/// The push has two phases. Transfers run in parallel on the thread pool, then the monitor
		/// polls whichever players remain until none are left.
		/// </summary>
		protected void UpdatePlayersInternal()
		{
			//Get players for update. 

			var players = presenter.GetAllPlayersReadyForUpdate();
			var removedlist = new PlayerList();
			SetUpdateStatusToAwaitingUpdate(players);
			ClearLogFiles(players);

			totalDone = 0;
			var total = players.Count;
			foreach (var player in players)
			{
				var localPlayer = player;
				// The loop copy is captured so each queued work item gets its own player rather
				// than the shared loop variable.
				ThreadPool.QueueUserWorkItem((s) => TransferAndExecute(removedlist, localPlayer));
			}
			// Busy-waits on the UI thread and pumps messages so the form keeps painting while
			// workers run. totalDone only reaches total because every work item increments it
			// exactly once, failures included.
			while (totalDone < total)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}

			// Players whose transfer or launch failed are dropped here so the monitor never waits
			// on an update that was never started.
			foreach (var player in removedlist)
			{
				players.Remove(player);
			}

			//Monitor Updates - loops until all complete.
			updateMonitor.Initialize();
			//Here we delete any old version trigger file that resides on the remote machine. If the player is not 
			//compatible with this version then the next time the player reboots it will install all versions potentially
			//since the old trigger is in place.
			try
			{
				foreach (var player in players)
				{
					Utils.DeleteVersionTrigger(player.IpAddress, player.Password);
				}

				// Run returns the players still pending, and the loop ends only when it returns an
				// empty list. A player that never reports completion keeps this loop running.
				while (players.Count > 0)
				{
					players = updateMonitor.Run(players, updateFile.UpdateId, presenter, updateFile.UpdateCompleteStage);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show($"{ex.GetType().Name} - {ex.Message}", @"An Error has Occurred");
			}
			//Clean up
			presenter.ClearAllPlayerHighlights();

			//Wait one second (to allow logs to be saved etc.)
			Thread.Sleep(1000);

			//List successes and failures
			var successes = presenter.GetSuccessfullyUpdatedPlayers();
			var failures = presenter.GetUnsuccessfullyUpdatedPlayers();

			//CleanUp Tempory Files
			CleanupRemoteUnwantedFiles(successes);
			CleanupLocalUnwantedFiles(successes);
			CleanupLocalUnwantedFiles(failures);

			var message = new StringBuilder();
			message.Append(total).AppendLine(" updates were carried out,");
			// The counts come from the grid, while total is the number of players queued. A player
			// dropped after a failed transfer counts toward total but may appear in neither list,
			// which makes the mixed wording the fallback.
			if (total == successes.Count)
			{
				message.AppendLine("all of which succeeded.");
			}
			else if (total == failures.Count)
			{
				message.AppendLine("all of which failed.");
			}
			else
			{
				message.Append("of which ").Append(successes.Count).AppendLine(" succeeded");
				message.Append("and ").Append(failures.Count).Append(" failed.");
			}
			//Check target players so user can see the updated status of the updates.
			CheckTargetPlayers(false, false);
			presenter.ShowMessage(message.ToString(), "Update complete");
		}

		/// <summary>
		/// Runs on a pool thread, so all grid changes go through the Invoke display methods. The
		/// increment at the end must run on every path, or the wait loop in UpdatePlayersInternal
		/// never exits.
		/// </summary>
		private void TransferAndExecute(PlayerList removedlist, Player player)
		{
				try
				{
					presenter.InvokeDisplayUpdateStatus(player.IpAddress, "Copying Files Over");
					var status = string.Empty;
					try
					{
						// An empty status means the upload succeeded, and any other text is
						// treated as a failure. If this call throws, its message becomes the
						// status, so the PsExec branch below does not run.
						status = Utils.UploadConfigData(player.IpAddress, player.Password, updateFile.UpdateId);

					}
					catch (Exception ex)
					{
						presenter.InvokeDisplayUpdateStatus(player.IpAddress, "UploadConfigData:" + ex.Message + " " + ex.StackTrace);
						status = ex.Message;
					}
					if (status != string.Empty)
					{
						presenter.InvokeDisplayUpdateStatus(player.IpAddress, "Initial File Transfer Failed: " + status);
						lock (removedlist)
						{
							removedlist.Add(player);
						}
					}
					else
					{
						var results = Utils.RunPsExec(Utils.PackageUpdateArgs(player.IpAddress, updateFile.UpdateId, player.Password));
						// An empty PsExec result is taken as a successful remote launch.
						if (results != "")
						{
							presenter.InvokeDisplayUpdateStatus(player.IpAddress, $"PSExec exited with: {results}");
							lock (removedlist)
							{
								removedlist.Add(player);
							}
						}
					}
				}
				catch (Exception ex)
				{
					presenter.InvokeDisplayUpdateStatus(player.IpAddress, "TxEx:" + ex.Message + " " + ex.StackTrace);
					lock (removedlist)
					{
						removedlist.Add(player);
					}
				}
				// Interlocked is needed because several workers finish at the same time, and the
				// UI thread reads the counter.
				Interlocked.Increment(ref totalDone);
		}

		private static void CleanupLocalUnwantedFiles(IEnumerable<Player> players)
		{
			// C:\Data\Updater\GetLogFile.bat
			// C:\Data\Updater\AMX.VersionInfo_XXX.xml
			foreach (var player in players)
			{
				var getLogFilePath = @"C:\Data\Updater\GetLogFile.bat";
				if (File.Exists(getLogFilePath))
				{
					File.Delete(getLogFilePath);
				}
				var amxVersionPath = $@"C:\Data\Updater\AMX.VersionInfo_{player.IpAddress}.xml";
				if (File.Exists(amxVersionPath))
				{
					File.Delete(amxVersionPath);
				}
			}
		}

		private static void CleanupRemoteUnwantedFiles(IEnumerable<Player> players)
		{
			foreach (var player in players)
			{
				Utils.RunPsExec(Utils.CleanupUpdateArgs(player.IpAddress, player.Password));
			}
		}

		private void ClearLogFiles(IEnumerable<Player> players)
		{
			foreach (var player in players)
			{
				// The log name is updateId-ip.xml, matching what the monitor writes. Old logs are
				// deleted so stale results are not shown for this run.
				var logFile = @"C:\Data\Updater\Logs\" + updateFile.UpdateId + "-" + player.IpAddress + ".xml";
				if (File.Exists(logFile))
				{
					File.Delete(logFile);
				}
			}
		}

		public void UpdatePlayerTypeFilter(string playerTypeFilter, bool doFilter)
		{
			this.playerTypeFilter = playerTypeFilter;
			if (doFilter)
			{
				FilterPlayers();
			}
		}

		#region Filtering

		public void UpdateSelectedFilter(string selectedFilter, bool doFilter)
		{
			this.selectedFilter = selectedFilter;
			if (doFilter)
			{
				FilterPlayers();
			}
		}

		#endregion

		public void ShowLogWindow(string logPath)
		{
			presenter.ShowLogWindows(logPath);
		}

		#region Filtering

		public void UpdateStoreNameFilter(string storeNameFilter, bool doFilter)
		{
			this.storeNameFilter = storeNameFilter;
			if (doFilter)
			{
				FilterPlayers();
			}
		}

		#endregion

		public void UpdateUpdateAliasButtonState()
		{
			presenter.UpdateUpdateAliasButtonState();
		}

		#endregion

		#region Implementation

		//Handler for Select highlighted popup menu
		private void SelectHighlightedHandler(object sender, EventArgs e)
		{
			presenter.SelectHighlightedIpAddresses();
		}

		//handler for deselect highlighted popup menu
		private void DeselectHighlightedHandler(object sender, EventArgs e)
		{
			presenter.DeselectHighlightedIpAddresses();
		}

		//Handler for Select all popup item
		private void SelectAllHandler(object sender, EventArgs e)
		{
			presenter.SelectAllIpAddresses();
		}

		//Handler for deselect all popup item
		private void DeselectAllHandler(object sender, EventArgs e)
		{
			presenter.DeselectAllIpAddresses();
		}

		///<summary>
		///   After checking for the powershell component on remote machines, this method
		///   determines target package id from the selection,
		///</summary>
		private void CheckPackageIdValidity()
		{
			// The target ids are a comma list. Empty entries are dropped and each id is trimmed,
			// so "A, B," gives ["A","B"].
			var targetIds = presenter.GetTargetPackageIds().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for (var i = 0; i < targetIds.Length; i++)
			{
				targetIds[i] = targetIds[i].Trim();
			}

			foreach (var player in presenter.GetPlayers())
			{
				// This skips the players marked by CheckPowershellStatus. It depends on those
				// exact "Powershell not" message prefixes.
				if (player.Check == Resources.One
				    && !presenter.GetPowershellStatus(player.IpAddress).StartsWith("Powershell not")
				    && presenter.PingIsSuccessful(player.IpAddress))
				{
					var packageId = presenter.GetPackageId(player.IpAddress);
					if (packageId == "Cannot Init")
					{
						presenter.SetPackageIdSuccess(player.IpAddress, PackageIdSuccess.ManualInitRequired);
					}
					else
					{
						if (targetIds.Length == 0)
						{
							presenter.SetPackageIdSuccess(player.IpAddress, PackageIdSuccess.NoTargetPackageSpecified);
						}
						else
						{
							var compatible = false;
							foreach (var target in targetIds)
							{
								// Matching is by prefix. "BLANK" matches only a blank package id,
								// and "ANY" matches everything.
								if (packageId.StartsWith(target))
								{
									compatible = true;
									break;
								}

								if (target.Trim() == "BLANK" && packageId.Trim() == string.Empty)
								{
									compatible = true;
									break;
								}

								if (target.Trim() == "ANY")
								{
									compatible = true;
									break;
								}
							}
							presenter.SetPackageIdSuccess(player.IpAddress,
							                              compatible ? PackageIdSuccess.ReadyToBeUpdated : PackageIdSuccess.IncompatiblePlayer);
						}
					}
				}
			}
		}

		///<summary>
		///   Checks powershell status on target ip addresses.
		///</summary>
		private void CheckPowershellStatus()
		{
			PowershellStatus status;
			foreach (var player in presenter.GetPlayers())
			{
				if (player.Check == Resources.One && presenter.PingIsSuccessful(player.IpAddress))
				{
					status = ManagerUtils.GetPowershellStatus(player.IpAddress, player.Password);
					// When the update needs no PowerShell, no status is written, so the validity
					// check treats every reachable player as eligible.
					if (updateFile.PowershellNeeded)
					{
						if (!status.Installed)
						{
							presenter.SetPowershellStatus(player.IpAddress, "Powershell not installed");
						}
						else if (!status.Enabled)
						{
							presenter.SetPowershellStatus(player.IpAddress, "Powershell not enabled");
						}
					}
				}
			}
		}

		/// <summary>
		///    Filters the player collection replacing the entries in the ip grid.
		/// </summary>
		/// <param name="filteredPlayers"></param>
		/// <returns></returns>
		private PlayerList FilterByIpAddress(IEnumerable<Player> filteredPlayers)
		{
			// The patterns are checked in turn. "a.b.*" becomes the prefix "a.b.", "*.*.*.n"
			// becomes the suffix ".n", and anything else is a substring match. Wildcards in other
			// positions fall through to a literal substring search.
			IEnumerable<Player> filtered = null;

			if (ipAddressFilter.EndsWith(@".*"))
			{
				// something: something.something.*
				var filter = ipAddressFilter.Replace(@".*", string.Empty) + ".";
				filtered = from player in filteredPlayers
				           where player.IpAddress.ToLower().StartsWith(filter.ToLower())
				           orderby player.IpAddress
				           select player;
			}
			if (filtered == null && ipAddressFilter.StartsWith(@"*.*.*."))
			{
				// *.*.*.something
				var filter = "." + ipAddressFilter.Replace(@"*.", string.Empty);
				filtered = from player in filteredPlayers
				           where player.IpAddress.ToLower().EndsWith(filter.ToLower())
				           orderby player.IpAddress
				           select player;
			}
			if (filtered == null)
			{
				// something.something.something.something etc.
				filtered = from player in filteredPlayers
				           where player.IpAddress.ToLower().Contains(ipAddressFilter.ToLower())
				           orderby player.IpAddress
				           select player;
			}
			var list = new PlayerList();
			list.AddRange(filtered);
			return list;
		}

		/// <summary>
		///    Filters the grid based upon storename filter setting.
		/// </summary>
		/// <param name="filteredPlayers"></param>
		/// <returns></returns>
		private PlayerList FilterByStoreName(IEnumerable<Player> filteredPlayers)
		{
			var filtered = from player in filteredPlayers
			               where player.StoreName.ToLower().Contains(storeNameFilter.ToLower())
			               orderby player.StoreName
			               select player;
			var list = new PlayerList();
			list.AddRange(filtered);
			return list;
		}

		/// <summary>
		///    Filters the grid based upon player type filter setting.
		/// </summary>
		/// <param name="filteredPlayers"></param>
		/// <returns></returns>
		private PlayerList FilterByPlayerType(IEnumerable<Player> filteredPlayers)
		{
			var filtered = from player in filteredPlayers
			               where player.PlayerType.ToLower().Contains(playerTypeFilter.ToLower())
			               orderby player.PlayerType, player.StoreName
			               select player;
			var list = new PlayerList();
			list.AddRange(filtered);
			return list;
		}

		/// <summary>
		///    Filters the grid based on the packageId filter setting
		/// </summary>
		/// <param name="filteredPlayers"></param>
		/// <returns></returns>
		private PlayerList FilterByPackageId(PlayerList filteredPlayers)
		{
			var filtered = from player in filteredPlayers
			               where player.VersionInfo.ToLower().StartsWith(packageIdFilter.ToLower())
			               orderby player.VersionInfo, player.StoreName
			               select player;
			var list = new PlayerList();
			list.AddRange(filtered);
			return list;
		}

		/// <summary>
		///    Filters the grid based on the selected filter setting
		/// </summary>
		/// <param name="filteredPlayers"></param>
		/// <returns></returns>
		private PlayerList FilterBySelected(IEnumerable<Player> filteredPlayers)
		{
			IEnumerable<Player> filtered = null;

			// An unrecognised selectedFilter value yields an empty list and clears the grid.
			if (selectedFilter == Resources.AllPlayers)
			{
				filtered = from player in filteredPlayers
				           orderby player.StoreName
				           select player;
			}
			if (selectedFilter == Resources.SelectedPlayersOnly)
			{
				filtered = from player in filteredPlayers
				           where player.Check == Resources.One
				           orderby player.StoreName
				           select player;
			}
			if (selectedFilter == Resources.UnselectedPlayersOnly)
			{
				filtered = from player in filteredPlayers
				           where player.Check == Resources.Zero
				           orderby player.StoreName
				           select player;
			}
			var list = new PlayerList();
			if (filtered != null)
			{
				list.AddRange(filtered);
			}
			return list;
		}

		/// <summary>
		///    Filters the ip grid so it contains only filtered entries.
		/// </summary>
		public void FilterPlayers()
		{
			// filterPlayers holds the full unfiltered set captured by StartFiltering. Each pass
			// copies it and applies every non-empty filter in sequence, so the filters combine
			// with AND.
			var filteredPlayers = new PlayerList();
			filteredPlayers.AddRange(filterPlayers);

			if (!String.IsNullOrEmpty(selectedFilter))
			{
				filteredPlayers = FilterBySelected(filteredPlayers);
			}

			if (!String.IsNullOrEmpty(ipAddressFilter))
			{
				filteredPlayers = FilterByIpAddress(filteredPlayers);
			}

			if (!String.IsNullOrEmpty(storeNameFilter))
			{
				filteredPlayers = FilterByStoreName(filteredPlayers);
			}

			if (!String.IsNullOrEmpty(playerTypeFilter))
			{
				filteredPlayers = FilterByPlayerType(filteredPlayers);
			}

			if (!String.IsNullOrEmpty(packageIdFilter))
			{
				filteredPlayers = FilterByPackageId(filteredPlayers);
			}

			//Set the Ip Grid list and display it.
			presenter.SetPlayers(filteredPlayers);
		}

		///<summary>
		///   For any selected players, attempt to download the log file
		///   and update the display.
		///</summary>
		public void GetLogFiles()
		{
			ShowWaitCursor();
			try
			{
				var logPlayers = presenter.GetAllSelectedPlayers();
				foreach (var player in logPlayers)
				{
					updateMonitor.UpdateLogFileForOnePlayer(presenter, player);
				}
				presenter.UpdateLogButtons();
			}
			finally
			{
				ShowDefaultCursor();
			}
		}

		private List<string> GetSelectedFilterItems()
		{
			return new List<string>(new[] { Resources.AllPlayers, Resources.SelectedPlayersOnly, Resources.UnselectedPlayersOnly });
		}

		private List<string> GetIpAddressFilterItems()
		{
			var list = new List<string>();

			//Get distinct IP1,
			var ip1s = from player in filterPlayers
			           select player.Ip1;
			foreach (var ip1 in ip1s.Distinct())
			{
				list.Add(ip1 + ".*.*.*");
			}

			//Get distinct IP1.IP2
			var ip2s = from player in filterPlayers
			           select player.Ip1 + "." + player.Ip2;
			foreach (var ip2 in ip2s.Distinct())
			{
				list.Add(ip2 + ".*.*");
			}

			//Get distinct IP1.IP2.IP3
			var ip3s = from player in filterPlayers
			           select player.Ip1 + "." + player.Ip2 + "." + player.Ip3;
			foreach (var ip3 in ip3s.Distinct())
			{
				list.Add(ip3 + ".*");
			}

			//Get distinct IP4
			var ip4s = from player in filterPlayers
			           select player.Ip4;
			foreach (var ip4 in ip4s.Distinct())
			{
				list.Add("*.*.*." + ip4);
			}

			// Sorting is a plain string sort, so "10.*" entries sort before "2.*" and "*.*.*.n"
			// entries come first.
			list.Sort();
			return list;
		}

		/// <summary>
		///    Gets the installed package id from each target ip address.
		/// </summary>
		private void GetPlayerPackageIds()
		{
			foreach (var player in presenter.GetPlayers())
			{
				if (player.Check == Resources.One && presenter.GetPingResponse(player.IpAddress) == PingResult.Success)
				{
					var versionInfo = ManagerUtils.GetCallabexVersionResultVersion(player.IpAddress, player.Password);
					presenter.SetPackageId(player.IpAddress, versionInfo);
					player.VersionInfo = versionInfo;
					// The package id is mirrored into the unfiltered set so the package filter and
					// its dropdown still see it after the grid is refiltered.
					var filterPlayer = FindFilterPlayer(player.IpAddress);
					if (filterPlayer != null)
					{
						filterPlayer.VersionInfo = versionInfo;
					}
				}
			}
		}

		private Player FindFilterPlayer(string ipAddress)
		{
			Player filterPlayer = null;
			foreach (var player in filterPlayers)
			{
				if (player.IpAddress == ipAddress)
				{
					filterPlayer = player;
					break;
				}
			}
			return filterPlayer;
		}

		/// <summary>
		///    Gets a list of storenames for filtering
		/// </summary>
		/// <returns></returns>
		private List<string> GetStoreNameFilterItems()
		{
			var list = new List<string>();
			var names = from player in filterPlayers.OrderBy(player => player.StoreName)
			            select player.StoreName;
			foreach (var name in names.Distinct())
			{
				list.Add(name);
			}
			return list;
		}

		/// <summary>
		///    Gets a list of installed package ids for filtering.
		/// </summary>
		/// <returns></returns>
		private List<string> GetPackageIdFilterItems()
		{
			var list = new List<string>();
			var packageIds = from player in filterPlayers.OrderBy(player => player.VersionInfo).ThenBy(
				player => player.StoreName)
			                 select player.VersionInfo;
			foreach (var id in packageIds.Distinct())
			{
				list.Add(id);
			}
			return list;
		}

		/// <summary>
		///    Gets a list of playertypes (models) for filtering
		/// </summary>
		/// <returns>list of strings for filtering</returns>
		private List<string> GetPlayerTypeFilterItems()
		{
			var list = new List<string>();
			var playerTypes = from player in filterPlayers.OrderBy(player => player.PlayerType).ThenBy(player => player.StoreName)
			                  select player.PlayerType;
			foreach (var type in playerTypes.Distinct())
			{
				list.Add(type);
			}
			return list;
		}

		/// <summary>
		///    Determines if the ipList has been edited and has not been saved.
		/// </summary>
		private bool IsIpListDirty()
		{
			return model.HasIpListChanged(presenter.GetPlayers());
		}

		/// <summary>
		///    Checks if the specified text is a valid ip address.
		/// </summary>
		/// <param name="text">String to check if it is a valid ip address format</param>
		/// <returns></returns>
		private static bool IsValidIpAddress(string text)
		{
			var regEx = new Regex(Resources.IpAddressRegEx);
			return regEx.IsMatch(text);
		}

		/// <summary>
		///    Pings the target components listed on the main screen and set the ping result.
		/// </summary>
		private void PingTargetPlayers()
		{
			presenter.ClearPingStatusColumn();
			foreach (var player in presenter.GetPlayers())
			{
				if (player.Check == Resources.One)
				{
					presenter.SetPingResponse(player.IpAddress, pingService.Ping(player.IpAddress));
					// A short pause separates successive pings of the selected players.
					Thread.Sleep(50);
				}
			}
		}

		private void UpdateButtonsEnabledState()
		{
			presenter.UpdatePingButtonEnabledState();
			presenter.UpdateSaveEnabledState(IsIpListDirty());
			presenter.UpdateUpdatePlayersButtonEnabledState();
		}

		///<summary>
		///   Ensures that we have one complete player entry suitable for the grid.
		///</summary>
		///<param name="player">player to be tested</param>
		///<returns>true if the player is valid</returns>
		private bool Validate(Player player)
		{
			var ipParts = player.IpAddress.Split('.');
			if (ipParts.Length == 4)
			{
				var subnet = $".{ipParts[2]}.{ipParts[3]}";
				// This mutates the player's Description even when validation then fails.
				player.Description = player.Description.Replace(subnet, "*");
				if (player.Description.Contains("."))
				{
					return false;
				}

				var parts = player.Description.Split('*');
				if (parts.Length == 2)
				{
					player.StoreName = parts[0].Trim();
					player.PlayerType = parts[1].Trim();
					return true;
				}
			}
			return false;
		}

		#endregion
	}
}
