partial class WorkstationSelectionForm {
	/// <summary>
	///     Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	///     Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose( bool disposing ) {
		if( disposing && components != null )
			components.Dispose();
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code

	/// <summary>
	///     Required method for Designer support - do not modify
	///     the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager( typeof( WorkstationSelectionForm ) );
		lstWorkstations = new System.Windows.Forms.ListBox();
		btnCancel = new System.Windows.Forms.Button();
		btnOk = new System.Windows.Forms.Button();
		lblTitle = new System.Windows.Forms.Label();
		txtWorkstationNames = new System.Windows.Forms.TextBox();
		btnListDom = new System.Windows.Forms.Button();
		btnListHosts = new System.Windows.Forms.Button();
		lblHostAddresses = new System.Windows.Forms.Label();
		tmrListSearch = new System.Windows.Forms.Timer( components );
		toolTip = new System.Windows.Forms.ToolTip( components );
		SuspendLayout();
		//
		// lstWorkstations
		//
		lstWorkstations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		lstWorkstations.FormattingEnabled = true;
		lstWorkstations.Location = new System.Drawing.Point( 12, 44 );
		lstWorkstations.MultiColumn = true;
		lstWorkstations.Name = "lstWorkstations";
		lstWorkstations.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		lstWorkstations.Size = new System.Drawing.Size( 425, 160 );
		lstWorkstations.Sorted = true;
		lstWorkstations.TabIndex = 0;
		//
		// btnCancel
		//
		btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		btnCancel.Location = new System.Drawing.Point( 369, 250 );
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new System.Drawing.Size( 68, 24 );
		btnCancel.TabIndex = 26;
		btnCancel.Text = "Cancel";
		btnCancel.UseVisualStyleBackColor = true;
		//
		// btnOk
		//
		btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		btnOk.Location = new System.Drawing.Point( 295, 250 );
		btnOk.Name = "btnOk";
		btnOk.Size = new System.Drawing.Size( 68, 24 );
		btnOk.TabIndex = 25;
		btnOk.Text = "OK";
		btnOk.UseVisualStyleBackColor = true;
		btnOk.Click += new System.EventHandler( btnOk_Click );
		//
		// lblTitle
		//
		lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		lblTitle.BackColor = System.Drawing.Color.Gray;
		lblTitle.Font = new System.Drawing.Font( "Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
		lblTitle.ForeColor = System.Drawing.Color.White;
		lblTitle.Location = new System.Drawing.Point( 0, 9 );
		lblTitle.Name = "lblTitle";
		lblTitle.Size = new System.Drawing.Size( 451, 23 );
		lblTitle.TabIndex = 27;
		lblTitle.Text = "Add Workstations";
		lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		// txtWorkstationNames
		//
		txtWorkstationNames.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		txtWorkstationNames.Location = new System.Drawing.Point( 111, 210 );
		txtWorkstationNames.Name = "txtWorkstationNames";
		txtWorkstationNames.Size = new System.Drawing.Size( 326, 20 );
		txtWorkstationNames.TabIndex = 28;
		//
		// btnListDom
		//
		btnListDom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		btnListDom.Image = ( ( System.Drawing.Image )( resources.GetObject( "btnListDom.Image" ) ) );
		btnListDom.Location = new System.Drawing.Point( 13, 248 );
		btnListDom.Name = "btnListDom";
		btnListDom.Size = new System.Drawing.Size( 25, 25 );
		btnListDom.TabIndex = 29;
		btnListDom.UseVisualStyleBackColor = true;
		btnListDom.Click += new System.EventHandler( btnListDom_Click );
		//
		// btnListHosts
		//
		btnListHosts.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		btnListHosts.Image = ( ( System.Drawing.Image )( resources.GetObject( "btnListHosts.Image" ) ) );
		btnListHosts.Location = new System.Drawing.Point( 43, 248 );
		btnListHosts.Name = "btnListHosts";
		btnListHosts.Size = new System.Drawing.Size( 25, 25 );
		btnListHosts.TabIndex = 30;
		btnListHosts.UseVisualStyleBackColor = true;
		btnListHosts.Click += new System.EventHandler( btnListHosts_Click );
		//
		// lblHostAddresses
		//
		lblHostAddresses.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		lblHostAddresses.AutoSize = true;
		lblHostAddresses.Location = new System.Drawing.Point( 12, 213 );
		lblHostAddresses.Name = "lblHostAddresses";
		lblHostAddresses.Size = new System.Drawing.Size( 80, 13 );
		lblHostAddresses.TabIndex = 31;
		lblHostAddresses.Text = "Host Addresses";
		//
		// tmrListSearch
		//
		tmrListSearch.Tick += new System.EventHandler( tmrListSearch_Tick );
		//
		// WorkstationSelectionForm
		//
		AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size( 450, 285 );
		Controls.Add( lblHostAddresses );
		Controls.Add( btnListHosts );
		Controls.Add( btnListDom );
		Controls.Add( txtWorkstationNames );
		Controls.Add( lblTitle );
		Controls.Add( btnCancel );
		Controls.Add( btnOk );
		Controls.Add( lstWorkstations );
		Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size( 400, 300 );
		Name = "WorkstationSelectionForm";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Load += new System.EventHandler( WorkstationSelectionForm_Load );
		ResumeLayout( false );
		PerformLayout();
	}

	#endregion

	private System.Windows.Forms.ListBox lstWorkstations;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOk;
	private System.Windows.Forms.Label lblTitle;
	private System.Windows.Forms.TextBox txtWorkstationNames;
	private System.Windows.Forms.Button btnListHosts;
	private System.Windows.Forms.Timer tmrListSearch;
	private System.Windows.Forms.Button btnListDom;
	private System.Windows.Forms.Label lblHostAddresses;
	private System.Windows.Forms.ToolTip toolTip;
}
