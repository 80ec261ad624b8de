using System;
using System.Globalization;
using System.IO;
using System.Resources;

internal sealed partial class LocalizationResolver
{
    private ResXResourceSet _resxSet;
    public string CultureName;

    public LocalizationResolver()
    {
        CultureName = CultureInfo.CurrentUICulture.Name;
    }

    public LocalizationResolver(string resourceFile)
    {
        // Null or empty path leaves both _resxSet and CultureName null.
        if( string.IsNullOrEmpty(resourceFile) )
        {
            return;
        }
        try
        {
            _resxSet = new ResXResourceSet( resourceFile );
            // Culture is the second dot-separated part of the file name, so "strings.de.resx" gives
            // "de"; otherwise the current UI culture is used.
            string[] langCodes = Path.GetFileName(resourceFile).Split('.');
            CultureName = ( isValidLanguageCode( langCodes[1]) ? langCodes[1] : CultureInfo.CurrentUICulture.Name );

        }
        catch
        {
        }
    }

    /// <summary>
    /// Closes the resource set on finalization.
    /// </summary>
    ~LocalizationResolver()
    {
        if( _resxSet != null )
        {
            _resxSet.Close();
        }
    }

    private bool isValidLanguageCode(string code)
    {
        CultureHolder holder = new CultureHolder();
        holder.Culture = code;
        return Array.Exists(CultureInfo.GetCultures(CultureTypes.AllCultures), holder.Matches);
    }

    /// <summary>
    /// The text stored under the state's name, or an empty string without a table or entry.
    /// </summary>
    public string GetString(UpdateState state)
    {
        return (_resxSet == null ? null : _resxSet.GetString(state.ToString())) ?? string.Empty;
    }

    private sealed class CultureHolder
    {
        public string Culture;

        public bool Matches(CultureInfo culture)
        {
            return string.Equals(culture.Name, Culture, StringComparison.OrdinalIgnoreCase);
        }
    }
}
