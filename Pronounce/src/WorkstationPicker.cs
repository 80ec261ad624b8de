/*
 * Edit dialog for one workstation. Callers seed the host, address and protocol through the
 * setters, which also push each value into its control, and then show the form. OK copies the
 * controls back into the fields that the getters return. The two list buttons fill the host combo
 * box through HostDiscovery, and Load replaces the designer text with localized strings.
 */
using System;
using System.Windows.Forms;

public sealed partial class WorkstationPicker : Form {
		string selectedHost;
		string selectedAddress;
		TransportKind protocol;
		public WorkstationPicker() {
			InitializeComponent();
		}

		void WorkstationPicker_Load( object sender, EventArgs e ) {
			ApplyResourceText();
		}

		public string GetTitle() {
			return lblTitle.Text;
		}

		public void SetTitle( string value ) {
			lblTitle.Text = value;
		}

		public string GetSelectedHost() {
			return selectedHost;
		}

		public void SetSelectedHost( string value ) {
			selectedHost = value;
			ddlHost.Text = selectedHost;
		}

		public string GetSelectedAddress() {
			return selectedAddress;
		}

		public void SetSelectedAddress( string value ) {
			selectedAddress = value;
			txtUrl.Text = selectedAddress;
		}

		public TransportKind GetProtocol() {
			return protocol;
		}

		/// <summary>
		/// Checks the radio button of the protocol; OK reads the choice back.
		/// </summary>
		public void SetProtocol( TransportKind value ) {
			protocol = value;
			// Any value other than net_tcp or net_pipe leaves both buttons unchecked, and OK then
			// reads it back as net_tcp.
			rdoTcp.Checked = protocol == TransportKind.net_tcp;
			rdoPipe.Checked = protocol == TransportKind.net_pipe;
		}

		void btnOk_Click( object sender, EventArgs e ) {
			selectedHost = ddlHost.Text;
			// An empty address box falls back to the host name, so host "ws01" with no address
			// gives "ws01" for both values.
			selectedAddress = txtUrl.Text.Length > 0 ? txtUrl.Text : selectedHost;
			protocol = rdoPipe.Checked ? TransportKind.net_pipe : TransportKind.net_tcp;
		}

		void btnListDom_Click( object sender, EventArgs e ) {
			ddlHost.Text = Launcher.resources.GetString( LocalizationKeys.staSearching );
			if( HostDiscovery.IsDomainMember() ) {
				// Passes selectedHost, which is the last value set or accepted with OK, not text
				// typed into the box since then.
				HostDiscovery.FillComboBoxFromDirectory( ddlHost, selectedHost );
			} else {
				HostDiscovery.FillComboBox( ddlHost, selectedHost );
			}
		}

		void btnListHosts_Click( object sender, EventArgs e ) {
			ddlHost.Text = Launcher.resources.GetString( LocalizationKeys.staSearching );
			HostDiscovery.DiscoverIntoComboBox( ddlHost, selectedHost, 5 );
		}

		/// <summary>
		/// lblTitle is not localized here, so a title given through SetTitle is kept.
		/// </summary>
		void ApplyResourceText() {
			Launcher.resources.LocalizeControl( btnOk, LocalizationKeys.btnOk );
			Launcher.resources.LocalizeControl( btnCancel, LocalizationKeys.btnCancel );
			Launcher.resources.LocalizeControl( lblServerName, LocalizationKeys.lblHostAddress );
			Launcher.resources.LocalizeControl( lblUrl, LocalizationKeys.lblWorkstationLabel );

			toolTip.SetToolTip( btnListDom, Launcher.resources.GetString( LocalizationKeys.tipListDomainComputers ) );
			toolTip.SetToolTip( btnListHosts, Launcher.resources.GetString( LocalizationKeys.tipListHosts ) );
		}
}
