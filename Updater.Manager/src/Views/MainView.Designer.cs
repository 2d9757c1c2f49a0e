namespace Updater.Manager.Views {
    partial class MainView {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.CheckPlayersButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.TypeLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.UpdateIdLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SelectUpdateButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MainPages = new System.Windows.Forms.TabControl();
            this.IpAddressManagementPage = new System.Windows.Forms.TabPage();
            this.UpdateAliasButton = new System.Windows.Forms.Button();
            this.NewIpListButton = new System.Windows.Forms.Button();
            this.PasswordCombo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.RangeBuildButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.RangeToEdit = new System.Windows.Forms.TextBox();
            this.DeleteIpButton = new System.Windows.Forms.Button();
            this.DeleteNonUpdateableButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.RangeFromEdit = new System.Windows.Forms.TextBox();
            this.IndividualIPAddressLabel = new System.Windows.Forms.Label();
            this.AddIpButton = new System.Windows.Forms.Button();
            this.IpEdit = new System.Windows.Forms.TextBox();
            this.ImportIpAddressesPage = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.SelectedFilterCombo = new System.Windows.Forms.ComboBox();
            this.GetPackageIdsButton = new System.Windows.Forms.Button();
            this.ClearPackageIdFilterButton = new System.Windows.Forms.Button();
            this.ClearPlayerTypeFilterButton = new System.Windows.Forms.Button();
            this.ClearStoreNameFilterButton = new System.Windows.Forms.Button();
            this.ClearIpAddressFilterButton = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.PackageIdFilterCombo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.PlayerTypeFilterCombo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.StoreNameFilterCombo = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.IpAddressFilterCombo = new System.Windows.Forms.ComboBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.ExportToPandoranButton = new System.Windows.Forms.Button();
            this.CurrentIpListLabel = new System.Windows.Forms.Label();
            this.CurrentIPListCaption = new System.Windows.Forms.Label();
            this.LoadButton = new System.Windows.Forms.Button();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.IpListPopupMenu = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.panel2 = new System.Windows.Forms.Panel();
            this.GetPackageIds2Button = new System.Windows.Forms.Button();
            this.GetLogFilesButton = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ComponentVersionsButton = new System.Windows.Forms.Button();
            this.TargetLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CurrentSelectionLabel = new System.Windows.Forms.Label();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.OptionsButton = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer( this.components );
            this.IpList = new Updater.Manager.Controls.ListViewEx();
            this.CheckColumn = new System.Windows.Forms.ColumnHeader();
            this.IpAddressColumn = new System.Windows.Forms.ColumnHeader();
            this.PasswordColumn = new System.Windows.Forms.ColumnHeader();
            this.PingStatusColumn = new System.Windows.Forms.ColumnHeader();
            this.PackageIdColumn = new System.Windows.Forms.ColumnHeader();
            this.UpdateStatusColumn = new System.Windows.Forms.ColumnHeader();
            this.LogColumn = new System.Windows.Forms.ColumnHeader();
            this.DescriptionColumn = new System.Windows.Forms.ColumnHeader();
            this.StoreNameColumn = new System.Windows.Forms.ColumnHeader();
            this.PlayerTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.NotesColumn = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.MainPages.SuspendLayout();
            this.IpAddressManagementPage.SuspendLayout();
            this.ImportIpAddressesPage.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CheckPlayersButton
            // 
            this.CheckPlayersButton.Enabled = false;
            this.CheckPlayersButton.Location = new System.Drawing.Point( 276, 115 );
            this.CheckPlayersButton.Name = "CheckPlayersButton";
            this.CheckPlayersButton.Size = new System.Drawing.Size( 122, 23 );
            this.CheckPlayersButton.TabIndex = 10;
            this.CheckPlayersButton.Text = "Check Target Players";
            this.CheckPlayersButton.UseVisualStyleBackColor = true;
            this.CheckPlayersButton.Click += new System.EventHandler( this.CheckPlayersButtonClick );
            // 
            // UpdateButton
            // 
            this.UpdateButton.Enabled = false;
            this.UpdateButton.Location = new System.Drawing.Point( 404, 115 );
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size( 122, 23 );
            this.UpdateButton.TabIndex = 11;
            this.UpdateButton.Text = "Update Players";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler( this.UpdateButtonClick );
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point( 549, 8 );
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size( 141, 23 );
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler( this.ExitButtonClick );
            // 
            // SaveButton
            // 
            this.SaveButton.Enabled = false;
            this.SaveButton.Location = new System.Drawing.Point( 7, 412 );
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size( 141, 23 );
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Save IP Addresses";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler( this.SaveButtonClick );
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0 );
            this.DescriptionLabel.Location = new System.Drawing.Point( 69, 83 );
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size( 412, 28 );
            this.DescriptionLabel.TabIndex = 8;
            this.DescriptionLabel.DoubleClick += new System.EventHandler( this.DescriptionLabelDoubleClick );
            // 
            // TypeLabel
            // 
            this.TypeLabel.AutoSize = true;
            this.TypeLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.TypeLabel.Location = new System.Drawing.Point( 69, 43 );
            this.TypeLabel.Name = "TypeLabel";
            this.TypeLabel.Size = new System.Drawing.Size( 0, 13 );
            this.TypeLabel.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point( 11, 83 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 60, 13 );
            this.label5.TabIndex = 7;
            this.label5.Text = "Description";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point( 40, 43 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 31, 13 );
            this.label4.TabIndex = 3;
            this.label4.Text = "Type";
            // 
            // UpdateIdLabel
            // 
            this.UpdateIdLabel.AutoSize = true;
            this.UpdateIdLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.UpdateIdLabel.Location = new System.Drawing.Point( 69, 26 );
            this.UpdateIdLabel.Name = "UpdateIdLabel";
            this.UpdateIdLabel.Size = new System.Drawing.Size( 0, 13 );
            this.UpdateIdLabel.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point( 15, 26 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 56, 13 );
            this.label1.TabIndex = 1;
            this.label1.Text = "Update ID";
            // 
            // SelectUpdateButton
            // 
            this.SelectUpdateButton.Location = new System.Drawing.Point( 7, 115 );
            this.SelectUpdateButton.Name = "SelectUpdateButton";
            this.SelectUpdateButton.Size = new System.Drawing.Size( 121, 23 );
            this.SelectUpdateButton.TabIndex = 9;
            this.SelectUpdateButton.Text = "Select Update";
            this.SelectUpdateButton.UseVisualStyleBackColor = true;
            this.SelectUpdateButton.Click += new System.EventHandler( this.SelectUpdateButtonClick );
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add( this.MainPages );
            this.panel1.Controls.Add( this.ExportToPandoranButton );
            this.panel1.Controls.Add( this.CurrentIpListLabel );
            this.panel1.Controls.Add( this.CurrentIPListCaption );
            this.panel1.Controls.Add( this.LoadButton );
            this.panel1.Controls.Add( this.SaveAsButton );
            this.panel1.Controls.Add( this.SaveButton );
            this.panel1.Controls.Add( this.IpList );
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point( 7, 7 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 698, 467 );
            this.panel1.TabIndex = 0;
            // 
            // MainPages
            // 
            this.MainPages.Controls.Add( this.IpAddressManagementPage );
            this.MainPages.Controls.Add( this.ImportIpAddressesPage );
            this.MainPages.Location = new System.Drawing.Point( 7, 5 );
            this.MainPages.Name = "MainPages";
            this.MainPages.SelectedIndex = 0;
            this.MainPages.Size = new System.Drawing.Size( 684, 163 );
            this.MainPages.TabIndex = 0;
            this.MainPages.SelectedIndexChanged += new System.EventHandler( this.MainPagesSelectedIndexChanged );
            // 
            // IpAddressManagementPage
            // 
            this.IpAddressManagementPage.Controls.Add( this.UpdateAliasButton );
            this.IpAddressManagementPage.Controls.Add( this.NewIpListButton );
            this.IpAddressManagementPage.Controls.Add( this.PasswordCombo );
            this.IpAddressManagementPage.Controls.Add( this.label7 );
            this.IpAddressManagementPage.Controls.Add( this.RangeBuildButton );
            this.IpAddressManagementPage.Controls.Add( this.label2 );
            this.IpAddressManagementPage.Controls.Add( this.RangeToEdit );
            this.IpAddressManagementPage.Controls.Add( this.DeleteIpButton );
            this.IpAddressManagementPage.Controls.Add( this.DeleteNonUpdateableButton );
            this.IpAddressManagementPage.Controls.Add( this.label3 );
            this.IpAddressManagementPage.Controls.Add( this.RangeFromEdit );
            this.IpAddressManagementPage.Controls.Add( this.IndividualIPAddressLabel );
            this.IpAddressManagementPage.Controls.Add( this.AddIpButton );
            this.IpAddressManagementPage.Controls.Add( this.IpEdit );
            this.IpAddressManagementPage.Location = new System.Drawing.Point( 4, 22 );
            this.IpAddressManagementPage.Name = "IpAddressManagementPage";
            this.IpAddressManagementPage.Padding = new System.Windows.Forms.Padding( 3 );
            this.IpAddressManagementPage.Size = new System.Drawing.Size( 676, 137 );
            this.IpAddressManagementPage.TabIndex = 0;
            this.IpAddressManagementPage.Text = "IP Address Management";
            this.IpAddressManagementPage.UseVisualStyleBackColor = true;
            // 
            // UpdateAliasButton
            // 
            this.UpdateAliasButton.Location = new System.Drawing.Point( 242, 63 );
            this.UpdateAliasButton.Name = "UpdateAliasButton";
            this.UpdateAliasButton.Size = new System.Drawing.Size( 75, 23 );
            this.UpdateAliasButton.TabIndex = 5;
            this.UpdateAliasButton.Text = "Update Alias";
            this.UpdateAliasButton.UseVisualStyleBackColor = true;
            this.UpdateAliasButton.Click += new System.EventHandler( this.UpdateAliasButtonClick );
            // 
            // NewIpListButton
            // 
            this.NewIpListButton.Location = new System.Drawing.Point( 9, 11 );
            this.NewIpListButton.Name = "NewIpListButton";
            this.NewIpListButton.Size = new System.Drawing.Size( 138, 27 );
            this.NewIpListButton.TabIndex = 0;
            this.NewIpListButton.Text = "New IP List";
            this.NewIpListButton.UseVisualStyleBackColor = true;
            this.NewIpListButton.Click += new System.EventHandler( this.NewIpListButtonClick );
            // 
            // PasswordCombo
            // 
            this.PasswordCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PasswordCombo.FormattingEnabled = true;
            this.PasswordCombo.Location = new System.Drawing.Point( 168, 64 );
            this.PasswordCombo.Name = "PasswordCombo";
            this.PasswordCombo.Size = new System.Drawing.Size( 68, 21 );
            this.PasswordCombo.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 168, 48 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 78, 13 );
            this.label7.TabIndex = 3;
            this.label7.Text = "Password Alias";
            // 
            // RangeBuildButton
            // 
            this.RangeBuildButton.Location = new System.Drawing.Point( 323, 108 );
            this.RangeBuildButton.Name = "RangeBuildButton";
            this.RangeBuildButton.Size = new System.Drawing.Size( 97, 22 );
            this.RangeBuildButton.TabIndex = 12;
            this.RangeBuildButton.Text = "Add Range";
            this.RangeBuildButton.UseVisualStyleBackColor = true;
            this.RangeBuildButton.Click += new System.EventHandler( this.RangeBuildButtonClick );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 7, 92 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 93, 13 );
            this.label2.TabIndex = 8;
            this.label2.Text = "IP Address Range";
            // 
            // RangeToEdit
            // 
            this.RangeToEdit.Location = new System.Drawing.Point( 168, 108 );
            this.RangeToEdit.Name = "RangeToEdit";
            this.RangeToEdit.Size = new System.Drawing.Size( 149, 20 );
            this.RangeToEdit.TabIndex = 11;
            // 
            // DeleteIpButton
            // 
            this.DeleteIpButton.Enabled = false;
            this.DeleteIpButton.Location = new System.Drawing.Point( 521, 64 );
            this.DeleteIpButton.Name = "DeleteIpButton";
            this.DeleteIpButton.Size = new System.Drawing.Size( 149, 23 );
            this.DeleteIpButton.TabIndex = 7;
            this.DeleteIpButton.Text = "Delete IP Address";
            this.DeleteIpButton.UseVisualStyleBackColor = true;
            this.DeleteIpButton.Click += new System.EventHandler( this.DeleteIpButtonClick );
            // 
            // DeleteNonUpdateableButton
            // 
            this.DeleteNonUpdateableButton.Location = new System.Drawing.Point( 521, 108 );
            this.DeleteNonUpdateableButton.Name = "DeleteNonUpdateableButton";
            this.DeleteNonUpdateableButton.Size = new System.Drawing.Size( 149, 22 );
            this.DeleteNonUpdateableButton.TabIndex = 13;
            this.DeleteNonUpdateableButton.Text = "Delete Non-Updateable Players";
            this.DeleteNonUpdateableButton.UseVisualStyleBackColor = true;
            this.DeleteNonUpdateableButton.Click += new System.EventHandler( this.DeleteNonUpdateableButtonClick );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 152, 111 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 16, 13 );
            this.label3.TabIndex = 10;
            this.label3.Text = "to";
            // 
            // RangeFromEdit
            // 
            this.RangeFromEdit.Location = new System.Drawing.Point( 9, 108 );
            this.RangeFromEdit.Name = "RangeFromEdit";
            this.RangeFromEdit.Size = new System.Drawing.Size( 138, 20 );
            this.RangeFromEdit.TabIndex = 9;
            // 
            // IndividualIPAddressLabel
            // 
            this.IndividualIPAddressLabel.AutoSize = true;
            this.IndividualIPAddressLabel.Location = new System.Drawing.Point( 7, 48 );
            this.IndividualIPAddressLabel.Name = "IndividualIPAddressLabel";
            this.IndividualIPAddressLabel.Size = new System.Drawing.Size( 106, 13 );
            this.IndividualIPAddressLabel.TabIndex = 1;
            this.IndividualIPAddressLabel.Text = "Individual IP Address";
            // 
            // AddIpButton
            // 
            this.AddIpButton.Location = new System.Drawing.Point( 323, 63 );
            this.AddIpButton.Name = "AddIpButton";
            this.AddIpButton.Size = new System.Drawing.Size( 97, 23 );
            this.AddIpButton.TabIndex = 6;
            this.AddIpButton.Text = "Add IP Address";
            this.AddIpButton.UseVisualStyleBackColor = true;
            this.AddIpButton.Click += new System.EventHandler( this.AddIpButtonClick );
            // 
            // IpEdit
            // 
            this.IpEdit.Location = new System.Drawing.Point( 9, 64 );
            this.IpEdit.Name = "IpEdit";
            this.IpEdit.Size = new System.Drawing.Size( 138, 20 );
            this.IpEdit.TabIndex = 2;
            this.IpEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.IpEditKeyPress );
            // 
            // ImportIpAddressesPage
            // 
            this.ImportIpAddressesPage.Controls.Add( this.label12 );
            this.ImportIpAddressesPage.Controls.Add( this.SelectedFilterCombo );
            this.ImportIpAddressesPage.Controls.Add( this.GetPackageIdsButton );
            this.ImportIpAddressesPage.Controls.Add( this.ClearPackageIdFilterButton );
            this.ImportIpAddressesPage.Controls.Add( this.ClearPlayerTypeFilterButton );
            this.ImportIpAddressesPage.Controls.Add( this.ClearStoreNameFilterButton );
            this.ImportIpAddressesPage.Controls.Add( this.ClearIpAddressFilterButton );
            this.ImportIpAddressesPage.Controls.Add( this.label11 );
            this.ImportIpAddressesPage.Controls.Add( this.PackageIdFilterCombo );
            this.ImportIpAddressesPage.Controls.Add( this.label10 );
            this.ImportIpAddressesPage.Controls.Add( this.PlayerTypeFilterCombo );
            this.ImportIpAddressesPage.Controls.Add( this.label9 );
            this.ImportIpAddressesPage.Controls.Add( this.StoreNameFilterCombo );
            this.ImportIpAddressesPage.Controls.Add( this.label8 );
            this.ImportIpAddressesPage.Controls.Add( this.IpAddressFilterCombo );
            this.ImportIpAddressesPage.Controls.Add( this.ImportButton );
            this.ImportIpAddressesPage.Location = new System.Drawing.Point( 4, 22 );
            this.ImportIpAddressesPage.Name = "ImportIpAddressesPage";
            this.ImportIpAddressesPage.Padding = new System.Windows.Forms.Padding( 3 );
            this.ImportIpAddressesPage.Size = new System.Drawing.Size( 676, 137 );
            this.ImportIpAddressesPage.TabIndex = 1;
            this.ImportIpAddressesPage.Text = "Import / Filter IP Addresses";
            this.ImportIpAddressesPage.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 6, 92 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 151, 13 );
            this.label12.TabIndex = 52;
            this.label12.Text = "Selected / Unselected Players";
            // 
            // SelectedFilterCombo
            // 
            this.SelectedFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectedFilterCombo.FormattingEnabled = true;
            this.SelectedFilterCombo.Location = new System.Drawing.Point( 9, 108 );
            this.SelectedFilterCombo.Name = "SelectedFilterCombo";
            this.SelectedFilterCombo.Size = new System.Drawing.Size( 184, 21 );
            this.SelectedFilterCombo.TabIndex = 51;
            this.SelectedFilterCombo.TextChanged += new System.EventHandler( this.SelectedFilterComboTextChanged );
            // Mono raises no TextChanged when a drop-down list's selection changes.
            this.SelectedFilterCombo.SelectedIndexChanged += new System.EventHandler( this.SelectedFilterComboTextChanged );
            // 
            // GetPackageIdsButton
            // 
            this.GetPackageIdsButton.Location = new System.Drawing.Point( 9, 45 );
            this.GetPackageIdsButton.Name = "GetPackageIdsButton";
            this.GetPackageIdsButton.Size = new System.Drawing.Size( 138, 23 );
            this.GetPackageIdsButton.TabIndex = 47;
            this.GetPackageIdsButton.Text = "Get Package IDs";
            this.GetPackageIdsButton.UseVisualStyleBackColor = true;
            this.GetPackageIdsButton.Click += new System.EventHandler( this.GetPackageIdsButtonClick );
            // 
            // ClearPackageIdFilterButton
            // 
            this.ClearPackageIdFilterButton.Location = new System.Drawing.Point( 534, 46 );
            this.ClearPackageIdFilterButton.Name = "ClearPackageIdFilterButton";
            this.ClearPackageIdFilterButton.Size = new System.Drawing.Size( 41, 23 );
            this.ClearPackageIdFilterButton.TabIndex = 46;
            this.ClearPackageIdFilterButton.Text = "Clear";
            this.ClearPackageIdFilterButton.UseVisualStyleBackColor = true;
            this.ClearPackageIdFilterButton.Click += new System.EventHandler( this.ClearPackageIdFilterButtonClick );
            // 
            // ClearPlayerTypeFilterButton
            // 
            this.ClearPlayerTypeFilterButton.Location = new System.Drawing.Point( 534, 107 );
            this.ClearPlayerTypeFilterButton.Name = "ClearPlayerTypeFilterButton";
            this.ClearPlayerTypeFilterButton.Size = new System.Drawing.Size( 41, 23 );
            this.ClearPlayerTypeFilterButton.TabIndex = 45;
            this.ClearPlayerTypeFilterButton.Text = "Clear";
            this.ClearPlayerTypeFilterButton.UseVisualStyleBackColor = true;
            this.ClearPlayerTypeFilterButton.Click += new System.EventHandler( this.ClearPlayerTypeFilterButtonClick );
            // 
            // ClearStoreNameFilterButton
            // 
            this.ClearStoreNameFilterButton.Location = new System.Drawing.Point( 534, 76 );
            this.ClearStoreNameFilterButton.Name = "ClearStoreNameFilterButton";
            this.ClearStoreNameFilterButton.Size = new System.Drawing.Size( 41, 23 );
            this.ClearStoreNameFilterButton.TabIndex = 44;
            this.ClearStoreNameFilterButton.Text = "Clear";
            this.ClearStoreNameFilterButton.UseVisualStyleBackColor = true;
            this.ClearStoreNameFilterButton.Click += new System.EventHandler( this.ClearStoreNameFilterButtonClick );
            // 
            // ClearIpAddressFilterButton
            // 
            this.ClearIpAddressFilterButton.Location = new System.Drawing.Point( 534, 14 );
            this.ClearIpAddressFilterButton.Name = "ClearIpAddressFilterButton";
            this.ClearIpAddressFilterButton.Size = new System.Drawing.Size( 41, 23 );
            this.ClearIpAddressFilterButton.TabIndex = 43;
            this.ClearIpAddressFilterButton.Text = "Clear";
            this.ClearIpAddressFilterButton.UseVisualStyleBackColor = true;
            this.ClearIpAddressFilterButton.Click += new System.EventHandler( this.ClearIpAddressFilterButtonClick );
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 276, 50 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 64, 13 );
            this.label11.TabIndex = 42;
            this.label11.Text = "Package ID";
            // 
            // PackageIdFilterCombo
            // 
            this.PackageIdFilterCombo.FormattingEnabled = true;
            this.PackageIdFilterCombo.Location = new System.Drawing.Point( 347, 47 );
            this.PackageIdFilterCombo.Name = "PackageIdFilterCombo";
            this.PackageIdFilterCombo.Size = new System.Drawing.Size( 184, 21 );
            this.PackageIdFilterCombo.TabIndex = 41;
            this.PackageIdFilterCombo.TextChanged += new System.EventHandler( this.PackageIdFilterComboTextChanged );
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 277, 111 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 63, 13 );
            this.label10.TabIndex = 40;
            this.label10.Text = "Player Type";
            // 
            // PlayerTypeFilterCombo
            // 
            this.PlayerTypeFilterCombo.FormattingEnabled = true;
            this.PlayerTypeFilterCombo.Location = new System.Drawing.Point( 347, 108 );
            this.PlayerTypeFilterCombo.Name = "PlayerTypeFilterCombo";
            this.PlayerTypeFilterCombo.Size = new System.Drawing.Size( 184, 21 );
            this.PlayerTypeFilterCombo.TabIndex = 39;
            this.PlayerTypeFilterCombo.TextChanged += new System.EventHandler( this.PlayerTypeFilterComboTextChanged );
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 277, 81 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 63, 13 );
            this.label9.TabIndex = 38;
            this.label9.Text = "Store Name";
            // 
            // StoreNameFilterCombo
            // 
            this.StoreNameFilterCombo.FormattingEnabled = true;
            this.StoreNameFilterCombo.Location = new System.Drawing.Point( 347, 77 );
            this.StoreNameFilterCombo.Name = "StoreNameFilterCombo";
            this.StoreNameFilterCombo.Size = new System.Drawing.Size( 184, 21 );
            this.StoreNameFilterCombo.TabIndex = 37;
            this.StoreNameFilterCombo.TextChanged += new System.EventHandler( this.StoreNameFilterComboTextChanged );
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 282, 18 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 58, 13 );
            this.label8.TabIndex = 36;
            this.label8.Text = "IP Address";
            // 
            // IpAddressFilterCombo
            // 
            this.IpAddressFilterCombo.FormattingEnabled = true;
            this.IpAddressFilterCombo.Location = new System.Drawing.Point( 347, 15 );
            this.IpAddressFilterCombo.Name = "IpAddressFilterCombo";
            this.IpAddressFilterCombo.Size = new System.Drawing.Size( 184, 21 );
            this.IpAddressFilterCombo.TabIndex = 35;
            this.IpAddressFilterCombo.TextChanged += new System.EventHandler( this.IpAddressFilterComboTextChanged );
            // 
            // ImportButton
            // 
            this.ImportButton.Location = new System.Drawing.Point( 9, 11 );
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size( 138, 27 );
            this.ImportButton.TabIndex = 22;
            this.ImportButton.Text = "Import IP Addresses";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler( this.ImportButtonClick );
            // 
            // ExportToPandoranButton
            // 
            this.ExportToPandoranButton.Location = new System.Drawing.Point( 549, 412 );
            this.ExportToPandoranButton.Name = "ExportToPandoranButton";
            this.ExportToPandoranButton.Size = new System.Drawing.Size( 141, 23 );
            this.ExportToPandoranButton.TabIndex = 5;
            this.ExportToPandoranButton.Text = "Export to Pandoran";
            this.ExportToPandoranButton.UseVisualStyleBackColor = true;
            this.ExportToPandoranButton.Visible = false;
            this.ExportToPandoranButton.Click += new System.EventHandler( this.ExportToPandoranButton_Click );
            // 
            // CurrentIpListLabel
            // 
            this.CurrentIpListLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.CurrentIpListLabel.Location = new System.Drawing.Point( 93, 444 );
            this.CurrentIpListLabel.Name = "CurrentIpListLabel";
            this.CurrentIpListLabel.Size = new System.Drawing.Size( 403, 13 );
            this.CurrentIpListLabel.TabIndex = 7;
            // 
            // CurrentIPListCaption
            // 
            this.CurrentIPListCaption.AutoSize = true;
            this.CurrentIPListCaption.Location = new System.Drawing.Point( 8, 444 );
            this.CurrentIPListCaption.Name = "CurrentIPListCaption";
            this.CurrentIPListCaption.Size = new System.Drawing.Size( 85, 13 );
            this.CurrentIPListCaption.TabIndex = 6;
            this.CurrentIPListCaption.Text = "Current IP list file";
            // 
            // LoadButton
            // 
            this.LoadButton.Location = new System.Drawing.Point( 367, 412 );
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.Size = new System.Drawing.Size( 141, 23 );
            this.LoadButton.TabIndex = 4;
            this.LoadButton.Text = "Load IP Addresses";
            this.LoadButton.UseVisualStyleBackColor = true;
            this.LoadButton.Click += new System.EventHandler( this.LoadButtonClick );
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Location = new System.Drawing.Point( 187, 412 );
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size( 141, 23 );
            this.SaveAsButton.TabIndex = 3;
            this.SaveAsButton.Text = "Save IP Addresses As...";
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler( this.SaveAsButtonClick );
            // 
            // IpListPopupMenu
            // 
            this.IpListPopupMenu.Name = "IpListPopupMenu";
            this.IpListPopupMenu.Size = new System.Drawing.Size( 61, 4 );
            this.IpListPopupMenu.Opening += new System.ComponentModel.CancelEventHandler( this.IpListPopupMenuOpening );
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add( this.GetPackageIds2Button );
            this.panel2.Controls.Add( this.GetLogFilesButton );
            this.panel2.Controls.Add( this.ComponentVersionsButton );
            this.panel2.Controls.Add( this.TargetLabel );
            this.panel2.Controls.Add( this.UpdateButton );
            this.panel2.Controls.Add( this.label6 );
            this.panel2.Controls.Add( this.CheckPlayersButton );
            this.panel2.Controls.Add( this.SelectUpdateButton );
            this.panel2.Controls.Add( this.DescriptionLabel );
            this.panel2.Controls.Add( this.TypeLabel );
            this.panel2.Controls.Add( this.CurrentSelectionLabel );
            this.panel2.Controls.Add( this.label5 );
            this.panel2.Controls.Add( this.label1 );
            this.panel2.Controls.Add( this.label4 );
            this.panel2.Controls.Add( this.UpdateIdLabel );
            this.panel2.Location = new System.Drawing.Point( 7, 481 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 698, 147 );
            this.panel2.TabIndex = 0;
            // 
            // GetPackageIds2Button
            // 
            this.GetPackageIds2Button.Location = new System.Drawing.Point( 134, 115 );
            this.GetPackageIds2Button.Name = "GetPackageIds2Button";
            this.GetPackageIds2Button.Size = new System.Drawing.Size( 138, 23 );
            this.GetPackageIds2Button.TabIndex = 48;
            this.GetPackageIds2Button.Text = "Get Package IDs";
            this.GetPackageIds2Button.UseVisualStyleBackColor = true;
            this.GetPackageIds2Button.Click += new System.EventHandler( this.GetPackageIdsButtonClick );
            // 
            // GetLogFilesButton
            // 
            this.GetLogFilesButton.ContextMenuStrip = this.contextMenuStrip1;
            this.GetLogFilesButton.Enabled = false;
            this.GetLogFilesButton.Location = new System.Drawing.Point( 532, 115 );
            this.GetLogFilesButton.Name = "GetLogFilesButton";
            this.GetLogFilesButton.Size = new System.Drawing.Size( 122, 23 );
            this.GetLogFilesButton.TabIndex = 13;
            this.GetLogFilesButton.Text = "Get Log Files";
            this.GetLogFilesButton.UseVisualStyleBackColor = true;
            this.GetLogFilesButton.Click += new System.EventHandler( this.GetLogFilesButtonClick );
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItem1,
                this.toolStripMenuItem2 } );
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size( 202, 48 );
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size( 201, 22 );
            this.toolStripMenuItem1.Text = "Successful Updates only";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size( 201, 22 );
            this.toolStripMenuItem2.Text = "All Updates";
            // 
            // ComponentVersionsButton
            // 
            this.ComponentVersionsButton.Location = new System.Drawing.Point( 549, 78 );
            this.ComponentVersionsButton.Name = "ComponentVersionsButton";
            this.ComponentVersionsButton.Size = new System.Drawing.Size( 141, 23 );
            this.ComponentVersionsButton.TabIndex = 12;
            this.ComponentVersionsButton.Text = "Component Versions";
            this.ComponentVersionsButton.UseVisualStyleBackColor = true;
            this.ComponentVersionsButton.Visible = false;
            this.ComponentVersionsButton.Click += new System.EventHandler( this.ComponentVersionsButtonClick );
            // 
            // TargetLabel
            // 
            this.TargetLabel.AutoSize = true;
            this.TargetLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.TargetLabel.Location = new System.Drawing.Point( 69, 61 );
            this.TargetLabel.Name = "TargetLabel";
            this.TargetLabel.Size = new System.Drawing.Size( 0, 13 );
            this.TargetLabel.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point( 4, 61 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 67, 13 );
            this.label6.TabIndex = 5;
            this.label6.Text = "Target Prefix";
            // 
            // CurrentSelectionLabel
            // 
            this.CurrentSelectionLabel.AutoSize = true;
            this.CurrentSelectionLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.CurrentSelectionLabel.Location = new System.Drawing.Point( 4, 4 );
            this.CurrentSelectionLabel.Name = "CurrentSelectionLabel";
            this.CurrentSelectionLabel.Size = new System.Drawing.Size( 105, 13 );
            this.CurrentSelectionLabel.TabIndex = 0;
            this.CurrentSelectionLabel.Text = "Current Selection";
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BottomPanel.Controls.Add( this.OptionsButton );
            this.BottomPanel.Controls.Add( this.ExitButton );
            this.BottomPanel.Location = new System.Drawing.Point( 7, 635 );
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size( 698, 39 );
            this.BottomPanel.TabIndex = 1;
            // 
            // OptionsButton
            // 
            this.OptionsButton.Location = new System.Drawing.Point( 7, 8 );
            this.OptionsButton.Name = "OptionsButton";
            this.OptionsButton.Size = new System.Drawing.Size( 121, 23 );
            this.OptionsButton.TabIndex = 0;
            this.OptionsButton.Text = "Options";
            this.OptionsButton.UseVisualStyleBackColor = true;
            this.OptionsButton.Click += new System.EventHandler( this.OptionsButtonClick );
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler( this.Timer1Tick );
            // 
            // IpList
            // 
            this.IpList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
                this.CheckColumn,
                this.IpAddressColumn,
                this.PasswordColumn,
                this.PingStatusColumn,
                this.PackageIdColumn,
                this.UpdateStatusColumn,
                this.LogColumn,
                this.DescriptionColumn,
                this.StoreNameColumn,
                this.PlayerTypeColumn,
                this.NotesColumn } );
            this.IpList.ContextMenuStrip = this.IpListPopupMenu;
            this.IpList.FullRowSelect = true;
            this.IpList.GridLines = true;
            this.IpList.HideSelection = false;
            this.IpList.Location = new System.Drawing.Point( 7, 175 );
            this.IpList.Name = "IpList";
            this.IpList.OwnerDraw = true;
            this.IpList.Size = new System.Drawing.Size( 683, 232 );
            this.IpList.TabIndex = 1;
            this.IpList.UseCompatibleStateImageBehavior = false;
            this.IpList.View = System.Windows.Forms.View.Details;
            this.IpList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.IpListColumnClick );
            this.IpList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler( this.IpListColumnWidthChanged );
            this.IpList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler( this.IpListColumnWidthChanging );
            this.IpList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler( this.IpListDrawColumnHeader );
            this.IpList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler( this.IpListDrawSubItem );
            this.IpList.SelectedIndexChanged += new System.EventHandler( this.IpListSelectedIndexChanged );
            this.IpList.KeyUp += new System.Windows.Forms.KeyEventHandler( this.IpListKeyUp );
            this.IpList.MouseUp += new System.Windows.Forms.MouseEventHandler( this.IpListMouseUp );
            // 
            // CheckColumn
            // 
            this.CheckColumn.Text = "";
            this.CheckColumn.Width = 20;
            // 
            // IpAddressColumn
            // 
            this.IpAddressColumn.Text = "IP Address";
            // 
            // PasswordColumn
            // 
            this.PasswordColumn.Text = "Password Alias";
            // 
            // PingStatusColumn
            // 
            this.PingStatusColumn.Text = "Ping Status";
            // 
            // PackageIdColumn
            // 
            this.PackageIdColumn.Text = "Package ID";
            // 
            // UpdateStatusColumn
            // 
            this.UpdateStatusColumn.Text = "Update Status";
            // 
            // LogColumn
            // 
            this.LogColumn.Text = "Log";
            this.LogColumn.Width = 40;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.Text = "Player Name";
            this.DescriptionColumn.Width = 0;
            // 
            // StoreNameColumn
            // 
            this.StoreNameColumn.Text = "Store Name";
            this.StoreNameColumn.Width = 0;
            // 
            // PlayerTypeColumn
            // 
            this.PlayerTypeColumn.Text = "Player Type";
            this.PlayerTypeColumn.Width = 0;
            // 
            // NotesColumn
            // 
            this.NotesColumn.Text = "Notes";
            this.NotesColumn.Width = 0;
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 711, 700 );
            this.Controls.Add( this.BottomPanel );
            this.Controls.Add( this.panel2 );
            this.Controls.Add( this.panel1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 394, 624 );
            this.Name = "MainView";
            this.Padding = new System.Windows.Forms.Padding( 4 );
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Player Update Manager";
            this.TransparencyKey = System.Drawing.Color.Yellow;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.MainViewFormClosed );
            this.Load += new System.EventHandler( this.MainViewLoad );
            this.Resize += new System.EventHandler( this.MainViewResize );
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.MainPages.ResumeLayout( false );
            this.IpAddressManagementPage.ResumeLayout( false );
            this.IpAddressManagementPage.PerformLayout();
            this.ImportIpAddressesPage.ResumeLayout( false );
            this.ImportIpAddressesPage.PerformLayout();
            this.panel2.ResumeLayout( false );
            this.panel2.PerformLayout();
            this.contextMenuStrip1.ResumeLayout( false );
            this.BottomPanel.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        internal System.Windows.Forms.ColumnHeader IpAddressColumn;
        internal System.Windows.Forms.ColumnHeader PingStatusColumn;
        internal System.Windows.Forms.ColumnHeader UpdateStatusColumn;
        internal System.Windows.Forms.Button CheckPlayersButton;
        internal System.Windows.Forms.Button UpdateButton;
        internal System.Windows.Forms.Button ExitButton;
        internal System.Windows.Forms.Label DescriptionLabel;
        internal System.Windows.Forms.Label TypeLabel;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label UpdateIdLabel;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Button SelectUpdateButton;
        internal Updater.Manager.Controls.ListViewEx IpList;
        internal System.Windows.Forms.Button SaveButton;
        internal System.Windows.Forms.ColumnHeader LogColumn;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Panel panel2;
        internal System.Windows.Forms.Label CurrentSelectionLabel;
        internal System.Windows.Forms.Panel BottomPanel;
        internal System.Windows.Forms.Button OptionsButton;
        internal System.Windows.Forms.ColumnHeader PackageIdColumn;
        internal System.Windows.Forms.Label TargetLabel;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.Timer timer1;
        internal System.Windows.Forms.ColumnHeader PasswordColumn;
        internal System.Windows.Forms.Button ComponentVersionsButton;
        internal System.Windows.Forms.Button SaveAsButton;
        internal System.Windows.Forms.Button ImportButton;
        internal System.Windows.Forms.Button LoadButton;
        internal System.Windows.Forms.Label CurrentIPListCaption;
        internal System.Windows.Forms.Label CurrentIpListLabel;
        internal System.Windows.Forms.ColumnHeader DescriptionColumn;
        internal System.Windows.Forms.ColumnHeader StoreNameColumn;
        internal System.Windows.Forms.Button ExportToPandoranButton;
        internal System.Windows.Forms.ColumnHeader PlayerTypeColumn;
        internal System.Windows.Forms.ColumnHeader CheckColumn;
        internal System.Windows.Forms.TabControl MainPages;
        internal System.Windows.Forms.TabPage IpAddressManagementPage;
        internal System.Windows.Forms.TabPage ImportIpAddressesPage;
        internal System.Windows.Forms.Button UpdateAliasButton;
        internal System.Windows.Forms.Button NewIpListButton;
        internal System.Windows.Forms.ComboBox PasswordCombo;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Button RangeBuildButton;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox RangeToEdit;
        internal System.Windows.Forms.Button DeleteIpButton;
        internal System.Windows.Forms.Button DeleteNonUpdateableButton;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox RangeFromEdit;
        internal System.Windows.Forms.Label IndividualIPAddressLabel;
        internal System.Windows.Forms.Button AddIpButton;
        internal System.Windows.Forms.TextBox IpEdit;
        internal System.Windows.Forms.ContextMenuStrip IpListPopupMenu;
        internal System.Windows.Forms.ColumnHeader NotesColumn;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.ComboBox PackageIdFilterCombo;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.ComboBox PlayerTypeFilterCombo;
        internal System.Windows.Forms.Label label9;
        internal System.Windows.Forms.ComboBox StoreNameFilterCombo;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.ComboBox IpAddressFilterCombo;
        private System.Windows.Forms.Button ClearPackageIdFilterButton;
        private System.Windows.Forms.Button ClearPlayerTypeFilterButton;
        private System.Windows.Forms.Button ClearStoreNameFilterButton;
        private System.Windows.Forms.Button ClearIpAddressFilterButton;
        internal System.Windows.Forms.Button GetPackageIdsButton;
        internal System.Windows.Forms.ComboBox SelectedFilterCombo;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Button GetLogFilesButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        internal System.Windows.Forms.Button GetPackageIds2Button;
    }
}
