partial class WorkstationPicker {
	/// <summary>Required designer variable.</summary>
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
		var resources = new System.ComponentModel.ComponentResourceManager( typeof( WorkstationPicker ) );
		lblTitle = new System.Windows.Forms.Label();
		ddlHost = new System.Windows.Forms.ComboBox();
		btnCancel = new System.Windows.Forms.Button();
		txtUrl = new System.Windows.Forms.TextBox();
		lblUrl = new System.Windows.Forms.Label();
		lblServerName = new System.Windows.Forms.Label();
		rdoTcp = new System.Windows.Forms.RadioButton();
		rdoPipe = new System.Windows.Forms.RadioButton();
		btnOk = new System.Windows.Forms.Button();
		btnListDom = new System.Windows.Forms.Button();
		btnListHosts = new System.Windows.Forms.Button();
		toolTip = new System.Windows.Forms.ToolTip( components );
		SuspendLayout();
		//
		// lblTitle
		//
		lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		lblTitle.BackColor = System.Drawing.Color.Gray;
		lblTitle.Font = new System.Drawing.Font( "Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
		lblTitle.ForeColor = System.Drawing.Color.White;
		lblTitle.Location = new System.Drawing.Point( 0, 6 );
		lblTitle.Name = "lblTitle";
		lblTitle.Size = new System.Drawing.Size( 307, 23 );
		lblTitle.TabIndex = 26;
		lblTitle.Text = "Enter Workstation Name";
		lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		// ddlHost
		//
		ddlHost.FormattingEnabled = true;
		ddlHost.Location = new System.Drawing.Point( 19, 70 );
		ddlHost.Name = "ddlHost";
		ddlHost.Size = new System.Drawing.Size( 214, 21 );
		ddlHost.Sorted = true;
		ddlHost.TabIndex = 19;
		//
		// btnCancel
		//
		btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		btnCancel.Location = new System.Drawing.Point( 155, 183 );
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new System.Drawing.Size( 68, 24 );
		btnCancel.TabIndex = 24;
		btnCancel.Text = "Cancel";
		btnCancel.UseVisualStyleBackColor = true;
		//
		// txtUrl
		//
		txtUrl.Location = new System.Drawing.Point( 19, 113 );
		txtUrl.Name = "txtUrl";
		txtUrl.Size = new System.Drawing.Size( 274, 20 );
		txtUrl.TabIndex = 23;
		//
		// lblUrl
		//
		lblUrl.AutoSize = true;
		lblUrl.Location = new System.Drawing.Point( 16, 97 );
		lblUrl.Name = "lblUrl";
		lblUrl.Size = new System.Drawing.Size( 93, 13 );
		lblUrl.TabIndex = 22;
		lblUrl.Text = "Remoting Address";
		//
		// lblServerName
		//
		lblServerName.AutoSize = true;
		lblServerName.Location = new System.Drawing.Point( 16, 54 );
		lblServerName.Name = "lblServerName";
		lblServerName.Size = new System.Drawing.Size( 69, 13 );
		lblServerName.TabIndex = 18;
		lblServerName.Text = "Server Name";
		//
		// rdoTcp
		//
		rdoTcp.AutoSize = true;
		rdoTcp.Checked = true;
		rdoTcp.Location = new System.Drawing.Point( 19, 139 );
		rdoTcp.Name = "rdoTcp";
		rdoTcp.Size = new System.Drawing.Size( 58, 17 );
		rdoTcp.TabIndex = 20;
		rdoTcp.TabStop = true;
		rdoTcp.Text = "net.tcp";
		rdoTcp.UseVisualStyleBackColor = true;
		rdoTcp.Visible = false;
		//
		// rdoPipe
		//
		rdoPipe.AutoSize = true;
		rdoPipe.Location = new System.Drawing.Point( 154, 139 );
		rdoPipe.Name = "rdoPipe";
		rdoPipe.Size = new System.Drawing.Size( 114, 17 );
		rdoPipe.TabIndex = 21;
		rdoPipe.TabStop = true;
		rdoPipe.Text = "net.pipe -- Local";
		rdoPipe.UseVisualStyleBackColor = true;
		rdoPipe.Visible = false;
		//
		// btnOk
		//
		btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		btnOk.Location = new System.Drawing.Point( 81, 183 );
		btnOk.Name = "btnOk";
		btnOk.Size = new System.Drawing.Size( 68, 24 );
		btnOk.TabIndex = 17;
		btnOk.Text = "OK";
		btnOk.UseVisualStyleBackColor = true;
		btnOk.Click += new System.EventHandler( btnOk_Click );
		//
		// btnListDom
		//
		btnListDom.Image = ( ( System.Drawing.Image )( resources.GetObject( "btnListDom.Image" ) ) );
		btnListDom.Location = new System.Drawing.Point( 239, 67 );
		btnListDom.Name = "btnListDom";
		btnListDom.Size = new System.Drawing.Size( 25, 25 );
		btnListDom.TabIndex = 27;
		toolTip.SetToolTip( btnListDom, "List workstations from current domain." );
		btnListDom.UseVisualStyleBackColor = true;
		btnListDom.Click += new System.EventHandler( btnListDom_Click );
		//
		// btnListHosts
		//
		btnListHosts.Image = ( ( System.Drawing.Image )( resources.GetObject( "btnListHosts.Image" ) ) );
		btnListHosts.Location = new System.Drawing.Point( 269, 67 );
		btnListHosts.Name = "btnListHosts";
		btnListHosts.Size = new System.Drawing.Size( 25, 25 );
		btnListHosts.TabIndex = 28;
		toolTip.SetToolTip( btnListHosts, "List hosts found on network." );
		btnListHosts.UseVisualStyleBackColor = true;
		btnListHosts.Click += new System.EventHandler( btnListHosts_Click );
		//
		// WorkstationPicker
		//
		AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size( 306, 219 );
		Controls.Add( btnListHosts );
		Controls.Add( btnListDom );
		Controls.Add( lblTitle );
		Controls.Add( ddlHost );
		Controls.Add( btnCancel );
		Controls.Add( txtUrl );
		Controls.Add( lblUrl );
		Controls.Add( lblServerName );
		Controls.Add( rdoTcp );
		Controls.Add( rdoPipe );
		Controls.Add( btnOk );
		MaximizeBox = false;
		MaximumSize = new System.Drawing.Size( 322, 258 );
		MinimizeBox = false;
		Name = "WorkstationPicker";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		Load += new System.EventHandler( WorkstationPicker_Load );
		ResumeLayout( false );
		PerformLayout();
	}

	#endregion

	private System.Windows.Forms.Label lblTitle;
	private System.Windows.Forms.ComboBox ddlHost;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.TextBox txtUrl;
	private System.Windows.Forms.Label lblUrl;
	private System.Windows.Forms.Label lblServerName;
	private System.Windows.Forms.RadioButton rdoTcp;
	private System.Windows.Forms.RadioButton rdoPipe;
	private System.Windows.Forms.Button btnOk;
	private System.Windows.Forms.Button btnListHosts;
	private System.Windows.Forms.Button btnListDom;
	private System.Windows.Forms.ToolTip toolTip;
}
