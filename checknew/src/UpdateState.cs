/// <summary>
/// Message keys whose names are looked up in the string table.
/// </summary>
internal enum UpdateState
{
    checkingnew = 0,
    gettingversiondata = 1,
    donegettingversiondata = 2,
    msgNewVersionFound = 3,
    msgLaunchFailed = 4,
    msgTitleError = 5,
    msgVersionIsUpToDate = 6,
    msgLoadFailed = 7
}
