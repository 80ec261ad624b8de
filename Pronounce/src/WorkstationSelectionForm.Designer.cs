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
		lList = new System.Windows.Forms.ListBox();
		btnCancel = new System.Windows.Forms.Button();
		btnOk = new System.Windows.Forms.Button();
		label5 = new System.Windows.Forms.Label();
		textBox1 = new System.Windows.Forms.TextBox();
		btnListDom = new System.Windows.Forms.Button();
		btnListHosts = new System.Windows.Forms.Button();
		lblHostAddresses = new System.Windows.Forms.Label();
		tmrListSearch = new System.Windows.Forms.Timer( components );
		toolTip = new System.Windows.Forms.ToolTip( components );
		SuspendLayout();
		//
		// lList
		//
		lList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		lList.FormattingEnabled = true;
		lList.Location = new System.Drawing.Point( 12, 44 );
		lList.MultiColumn = true;
		lList.Name = "lList";
		lList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		lList.Size = new System.Drawing.Size( 425, 160 );
		lList.Sorted = true;
		lList.TabIndex = 0;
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
		// label5
		//
		label5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		label5.BackColor = System.Drawing.Color.Gray;
		label5.Font = new System.Drawing.Font( "Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
		label5.ForeColor = System.Drawing.Color.White;
		label5.Location = new System.Drawing.Point( 0, 9 );
		label5.Name = "label5";
		label5.Size = new System.Drawing.Size( 451, 23 );
		label5.TabIndex = 27;
		label5.Text = "Add Workstations";
		label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		// textBox1
		//
		textBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		textBox1.Location = new System.Drawing.Point( 111, 210 );
		textBox1.Name = "textBox1";
		textBox1.Size = new System.Drawing.Size( 326, 20 );
		textBox1.TabIndex = 28;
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
		Controls.Add( textBox1 );
		Controls.Add( label5 );
		Controls.Add( btnCancel );
		Controls.Add( btnOk );
		Controls.Add( lList );
		Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size( 400, 300 );
		Name = "AddWorkstationForm";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Load += new System.EventHandler( AddWorkstationForm_Load );
		ResumeLayout( false );
		PerformLayout();
	}

	#endregion

	private System.Windows.Forms.ListBox lList;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnOk;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.TextBox textBox1;
	private System.Windows.Forms.Button btnListHosts;
	private System.Windows.Forms.Timer tmrListSearch;
	private System.Windows.Forms.Button btnListDom;
	private System.Windows.Forms.Label lblHostAddresses;
	private System.Windows.Forms.ToolTip toolTip;
}
