using System;
using System.Globalization;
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
            // Culture is the second dot-separated part of the path, so "strings.de.resx" gives
            // "de"; otherwise the current UI culture is used.
            string[] langCodes = resourceFile.Split('.');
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

    private sealed class CultureHolder
    {
        public string Culture;
    }
}
