using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Timers;
using Microsoft.Win32;
using RObjects;

/// <summary>
/// The Automated Installation Notifier: RObjects' DtNotifierActionObject, loaded from the notifier's
/// install path (HKLM SOFTWARE\LorveVia InstallPath, else the service's own folder). It is valid
/// while the certificate its file is signed with has not expired; an unsigned file counts as expired.
/// Its messages are collected here.
/// </summary>
internal sealed partial class LicenseChecker : IDtNotifierSharedAction
{
    public string GetInstallPath()
    {
        return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\LorveVia", "InstallPath", null) as string
            ?? Path.GetDirectoryName(typeof(LicenseChecker).Assembly.Location);
    }

    public bool isValidNotifier()
    {
        return notifierLoaded && notifierValid;
    }

    public void RemoteMessage(string message)
    {
        messages.Add(message);
    }

    private bool TryLoadNotifier()
    {
        notifierPath = Path.Combine(GetInstallPath(), "RObjects.dll");
        try
        {
            notifier = (DtNotifierActionObject)Activator.CreateInstanceFrom(notifierPath, typeof(DtNotifierActionObject).FullName).Unwrap();
            DtNotifierCache.Attach(this);
            return true;
        }
        catch (Exception ex)
        {
            messages.Add(ex.Message);
            return false;
        }
    }

    private bool ValidateNotifier()
    {
        try
        {
            X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(notifierPath));
            expired = DateTime.Now > certificate.NotAfter;
        }
        catch (CryptographicException ex)
        {
            messages.Add(ex.Message);
            expired = true;
        }
        return !expired;
    }

    /// <summary>
    /// Tries the load again every 60 seconds until it succeeds.
    /// </summary>
    private void OnRetryTimer(object sender, ElapsedEventArgs e)
    {
        if (TryLoadNotifier())
        {
            retryTimer.Enabled = false;
            notifierValid = ValidateNotifier();
            notifierLoaded = true;
        }
    }
}
