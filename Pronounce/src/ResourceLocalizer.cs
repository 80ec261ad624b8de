/*
 * Wraps an optional .resx resource set to supply localized text for Windows Forms menu items,
 * controls and plain lookups keyed by LocalizationKeys names. The file-name constructor loads the
 * set and takes the culture from the second dot-separated part of the name, checking it against
 * every culture .NET knows through CultureMatcher. With no set loaded, each lookup falls back to
 * existing text, a caller default or an empty string.
 */
using System.Linq;

sealed partial class ResourceLocalizer {
    System.Resources.ResXResourceSet resourceSet;
    public string cultureName;
    public ResourceLocalizer() {
        cultureName = System.Globalization.CultureInfo.CurrentUICulture.Name;
    }
    /// <summary>
    /// A null or empty name leaves both resourceSet and cultureName null.
    /// </summary>
    public ResourceLocalizer(string fileName) {
        if (string.IsNullOrEmpty(fileName))
            return;
        try {
            resourceSet = new System.Resources.ResXResourceSet(fileName);
            // For "Strings.fr-FR.resx" the culture is "fr-FR"; a name with no dot throws here, and
            // the empty catch leaves cultureName null while resourceSet stays loaded.
            string culture = fileName.Split('.')[1];
            cultureName = IsKnownCulture(culture) ? culture : System.Globalization.CultureInfo.CurrentUICulture.Name;
        }
        catch {
        }
    }
    ~ResourceLocalizer() {
        if (null != resourceSet)
            resourceSet.Close();
    }
    bool IsKnownCulture(string culture) {
        var matcher = new CultureMatcher();
        matcher.CultureToMatch = culture;
        return System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures).Any(matcher.Matches);
    }
    public void LocalizeMenuItem(System.Windows.Forms.ToolStripMenuItem item, LocalizationKeys key) {
        if (null != resourceSet) {
            string text = resourceSet.GetString(key.ToString());
            // Missing or empty resource text keeps the item's current text.
            item.Text = string.IsNullOrEmpty(text) ? item.Text : text;
        }
    }
    public void LocalizeControl(System.Windows.Forms.Control control, LocalizationKeys key) {
        if (null != resourceSet) {
            string text = resourceSet.GetString(key.ToString());
            control.Text = string.IsNullOrEmpty(text) ? control.Text : text;
        }
    }
    public string GetString(LocalizationKeys key) {
        if (null == resourceSet)
            return string.Empty;
        // A key absent from a loaded set can give null here, not the empty string returned when no
        // set is loaded.
        return resourceSet.GetString(key.ToString());
    }
    public string GetStringOrDefault(LocalizationKeys key, string defaultValue) {
        if (null == resourceSet)
            return defaultValue;

        string text = resourceSet.GetString(key.ToString());
        text = string.IsNullOrEmpty(text) ? defaultValue : text;
        return text;
    }
    public string GetValueByKeyPrefix(string prefix) {
        if (null == resourceSet)
            return string.Empty;

        // Returns the first entry met in the set's enumeration whose key starts with the prefix.
        foreach (System.Collections.DictionaryEntry entry in resourceSet) {
            if (((string)entry.Key).StartsWith(prefix)){
                return (string)entry.Value;
            }
        }

        return string.Empty;
    }
    sealed partial class CultureMatcher {
        public string CultureToMatch;
        public bool Matches(System.Globalization.CultureInfo culture) {
            // The comparison ignores case, so "fr-fr" still matches "fr-FR".
            return string.Equals(culture.Name, CultureToMatch, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
