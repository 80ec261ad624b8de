using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.ServiceModel.Discovery;
using System.Windows.Forms;
using Pronounce;

/// <summary>
/// Finds workstations for the dialogs: the computers of the domain's directory for a domain member,
/// the names this computer knows otherwise, and those answering a WS-Discovery search for the
/// workstation service.
/// </summary>
internal static class HostDiscovery
{
    public static bool IsAdministrator()
    {
        return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>
    /// A domain member logs its users on to a domain other than the computer itself.
    /// </summary>
    public static bool IsDomainMember()
    {
        return !string.Equals(Environment.UserDomainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
    }

    public static void FillListBoxFromDirectory(ListBox list)
    {
        Fill(list.Items, DirectoryComputers());
    }

    public static void FillComboBoxFromDirectory(ComboBox box, string selected)
    {
        Fill(box.Items, DirectoryComputers());
        box.Text = selected;
    }

    public static void FillListBox(ListBox list)
    {
        Fill(list.Items, KnownHosts());
    }

    public static void FillComboBox(ComboBox box, string selected)
    {
        Fill(box.Items, KnownHosts());
        box.Text = selected;
    }

    /// <summary>
    /// Searches for the workstation service for the given seconds; hosts that answer are added as
    /// they come.
    /// </summary>
    public static void DiscoverIntoListBox(ListBox list, int seconds)
    {
        list.Items.Clear();
        Discover(list, host => { if (!list.Items.Contains(host)) list.Items.Add(host); }, seconds);
    }

    public static void DiscoverIntoComboBox(ComboBox box, string selected, int seconds)
    {
        box.Items.Clear();
        box.Text = selected;
        Discover(box, host => { if (!box.Items.Contains(host)) box.Items.Add(host); }, seconds);
    }

    static void Fill(System.Collections.IList items, IEnumerable<string> names)
    {
        items.Clear();
        foreach (string name in names.Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(n => n))
        {
            items.Add(name);
        }
    }

    static IEnumerable<string> DirectoryComputers()
    {
        var names = new List<string>();
        try
        {
            using (var searcher = new DirectorySearcher("(objectCategory=computer)", new[] { "name" }))
            using (SearchResultCollection results = searcher.FindAll())
            {
                foreach (SearchResult result in results)
                {
                    names.Add((string)result.Properties["name"][0]);
                }
            }
        }
        catch (Exception)
        {
            // No directory to search: no names from it.
        }
        return names;
    }

    static IEnumerable<string> KnownHosts()
    {
        return new[] { Environment.MachineName, Dns.GetHostName() };
    }

    static void Discover(Control owner, Action<string> add, int seconds)
    {
        var client = new DiscoveryClient(new UdpDiscoveryEndpoint());
        client.FindProgressChanged += (s, e) => owner.BeginInvoke(add, e.EndpointDiscoveryMetadata.Address.Uri.Authority);
        client.FindCompleted += (s, e) => client.Close();
        client.FindAsync(new FindCriteria(typeof(IPronounceSvc)) { Duration = TimeSpan.FromSeconds(seconds) });
    }
}
