/// <summary>
/// The page set a licence selects through its warning days (the e-typeID of a licence file).
/// </summary>
internal enum PageProvider
{
}

/// <summary>
/// Launcher creates one for the page set the licence selects; nothing in this program reads it.
/// </summary>
internal sealed class Presenter
{
    internal Presenter(PageProvider provider)
    {
    }
}
