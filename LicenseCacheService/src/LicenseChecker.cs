/*
 * Loads a notifier and validates it only when the load succeeds. If the load fails, a 60-second
 * retry timer is enabled instead, and it keeps firing OnRetryTimer.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using RObjects;

internal sealed partial class LicenseChecker
{
    private DtNotifierActionObject notifier;
    private bool notifierLoaded;
    private bool notifierValid;
    private bool expired;
    private System.Timers.Timer retryTimer;
    private string notifierPath = string.Empty;
    private List<string> messages = new List<string>();

    public LicenseChecker()
    {
        // The interval is 60000 ms, one minute.
        retryTimer = new System.Timers.Timer(Convert.ToDouble(60000));
        retryTimer.Enabled = false;
        retryTimer.Elapsed += new ElapsedEventHandler(OnRetryTimer);
        notifierLoaded = TryLoadNotifier();
        if (notifierLoaded)
        {
            notifierValid = ValidateNotifier();
            return;
        }
        retryTimer.Enabled = true;
    }
}
