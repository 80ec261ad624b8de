/*
 * Multi-select dialog for workstation names. On first show it lists domain or local computers in
 * the list box. Selecting items writes them comma-joined into the text box, and OK splits that
 * text into WorkstationNames. Network discovery keeps both list buttons disabled until a timer
 * tick re-enables them.
 */
using System;
using System.Linq;
using System.Windows.Forms;

public sealed partial class WorkstationSelectionForm : Form {
		/// <summary>
		/// Assigned only by OK, so it keeps its earlier value, null at first, when the dialog is
		/// cancelled.
		/// </summary>
		public string[] WorkstationNames;


		public WorkstationSelectionForm() {
			InitializeComponent();

			Shown += WorkstationSelectionForm_Shown;

			lstWorkstations.SelectedIndexChanged += lstWorkstations_SelectedIndexChanged;
		}


		void lstWorkstations_SelectedIndexChanged( object sender, EventArgs e ) {
			// This replaces anything typed in the box, so typed names are lost once the selection
			// changes.
			txtWorkstationNames.Text = string.Join( ",", lstWorkstations.SelectedItems.Cast<string>() );
		}


		void WorkstationSelectionForm_Shown( object sender, EventArgs e ) {
			btnListDom_Click( null, null );
		}

		void WorkstationSelectionForm_Load( object sender, EventArgs e ) {
			ApplyResourceText();
		}

		/// <summary>
		/// The split uses spaces and commas and drops empty entries, so "a, b,,c" gives three
		/// names.
		/// </summary>
		void btnOk_Click( object sender, EventArgs e ) {
			// pull from non-list box to allow workstation names to be typed in directly, in case autodiscovery doesn't pick them up
			WorkstationNames = txtWorkstationNames.Text.Split( new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries );
		}


		void btnListHosts_Click( object sender, EventArgs e ) {
			txtWorkstationNames.Text = Launcher.resources.GetString( LocalizationKeys.staSearching );
			btnListDom.Enabled = false;
			btnListHosts.Enabled = false;
			HostDiscovery.DiscoverIntoListBox( lstWorkstations, 5 );
			// A running timer is not restarted, so a second click within the 5000 ms keeps the
			// first deadline. The tick then clears the status text and re-enables both buttons.
			if( !tmrListSearch.Enabled ) {
				tmrListSearch.Interval = 5000;
				tmrListSearch.Start();
			}

		}


		void btnListDom_Click( object sender, EventArgs e ) {
			btnListDom.Enabled = false;
			btnListHosts.Enabled = false;
			txtWorkstationNames.Text = Launcher.resources.GetString( LocalizationKeys.staSearching );
			if( HostDiscovery.IsDomainMember() ) {
				HostDiscovery.FillListBoxFromDirectory( lstWorkstations );
			}
			else {
				HostDiscovery.FillListBox( lstWorkstations );
			}

			// The fill calls have returned before this line runs, so the buttons stay disabled
			// only while they run, and the status text is cleared afterwards.
			txtWorkstationNames.Text = string.Empty;
			btnListDom.Enabled = true;
			btnListHosts.Enabled = true;
		}

		void tmrListSearch_Tick( object sender, EventArgs e ) {
			tmrListSearch.Stop();
			txtWorkstationNames.Text = string.Empty;
			btnListDom.Enabled = true;
			btnListHosts.Enabled = true;
		}

		void ApplyResourceText() {
			Launcher.resources.LocalizeControl( btnOk, LocalizationKeys.btnOk );
			Launcher.resources.LocalizeControl( btnCancel, LocalizationKeys.btnCancel );

			Launcher.resources.LocalizeControl( lblHostAddresses, LocalizationKeys.lblHostAddresses );
			Launcher.resources.LocalizeControl( lblTitle, LocalizationKeys.titleAddWorkstations );

			toolTip.SetToolTip( btnListDom, Launcher.resources.GetString( LocalizationKeys.tipListDomainComputers ) );
			toolTip.SetToolTip( btnListHosts, Launcher.resources.GetString( LocalizationKeys.tipListHosts ) );
		}
}
