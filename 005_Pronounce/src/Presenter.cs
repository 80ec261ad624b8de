/// <summary>
/// The page set the licence selects through its warning days (the e-typeID of a licence file; 7 for
/// the trial, 0 for the limited free mode).
/// </summary>
internal enum PageProvider
{
    LimitedFree = 0,
    Trial = 7,
}

/// <summary>
/// Keeps the page set Launcher selects, for the main window.
/// </summary>
internal sealed class Presenter
{
    internal static PageProvider Current;

    internal Presenter(PageProvider provider)
    {
        Current = provider;
    }
}
