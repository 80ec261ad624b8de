/*
 * Starts the application: loads the language file named in the registry, falling back to
 * language.en beside the executable, and keeps its ResourceLocalizer in a static field. It then
 * runs three message loops in turn: the license form, an about box and the main form, each
 * starting only after the previous one closes. Nothing in Main assigns licenseState. Main reads it
 * only after the license loop ends, and it decides the localized license message passed to the
 * about box and the main form.
 */
using System;
using System.Windows.Forms;
using System.IO;

internal static class Launcher
{
    internal static ResourceLocalizer resources;
    internal static String[] startupArgs = { "Pronounce.Manager.Session.xml" };
    /// <summary>
    /// Starts at its default value and is read only once the license form's loop has returned.
    /// </summary>
    internal static LicenseForm.LicenseInfo licenseState = default(LicenseForm.LicenseInfo);

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // look for the user's preferred language file
        String langpath = (String)Microsoft.Win32.Registry.GetValue(
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Pridelio\Pronounce\Manager1",
            "Language",
            @"language.en") ?? @"language.en";
        // Registry.GetValue gives null when the key is missing, hence the ??, and gives the
        // default when the value is missing. An empty stored value also falls back here, so a
        // stored language.fr resolves to language.fr in the executable's folder.
        langpath = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(Application.ExecutablePath),
            String.IsNullOrEmpty(langpath) ? @"language.en" : langpath);

        // if the language file doesn't exist, look for an English one
        if (File.Exists(langpath))
        {
            resources = new ResourceLocalizer(langpath);
        }
        else
        {
            resources = new ResourceLocalizer(System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(Application.ExecutablePath),
            @"language.en"));
        }

        // setup the passing mechanism of the license info
        LicenseForm lics = new LicenseForm();
        lics.productCodes = startupArgs;

        // Stays the final message when there is no product code and the status matches none of the
        // cases below.
        String message = resources.GetString(LocalizationKeys.licNoLicense);
        try
        {
            Application.Run(lics);
            if (licenseState.ProductCode != null)
            {
                if (licenseState.HasMixedLicenses)         // mixed licenses show both counts and the expiry date
                {
                    message = String.Format(resources.GetString(LocalizationKeys.licMixedType), licenseState.PerpetualCount, licenseState.ExpiringCount, licenseState.ExpiryDate);
                } else if (licenseState.IsSubscription) // subscriptions show the count and the expiry date
                {
                    message = String.Format(resources.GetString(LocalizationKeys.licTimeLimited), licenseState.LicenseCount, licenseState.ExpiryDate);
                }
                else                            // permanent licenses show just the count
                {
                    message = String.Format(resources.GetString(LocalizationKeys.licPermanent), licenseState.PerpetualCount);
                }
            }
            else
            {
                switch (licenseState.Status)
                {
                    // Status 0 ends the application without showing the about box or the main
                    // form.
                    case 0:
                        return;
                    case 1:
                        message = resources.GetString(LocalizationKeys.licLimitedFree);
                        break;
                    case 2:
                        message = resources.GetString(LocalizationKeys.licFreeTrial) + @" (" + licenseState.DaysToExpiry.ToString() + @"% / "
                            + resources.GetString(LocalizationKeys.licDaysLeft);
                        break;
                }
            }
        }
        catch (Exception exp)
        {
            // Any exception from the license loop or from formatting the message is shown as two
            // message boxes, and then the application exits.
            MessageBox.Show(exp.Message.ToString());
            MessageBox.Show(exp.StackTrace.ToString());
            return;
        }

        AboutForm about = new AboutForm();
        new Presenter((PageProvider)licenseState.WarningDays);

        // set the copyright according to the type of license
        about.SetDetails(System.Windows.Forms.Application.ProductName,
           System.Windows.Forms.Application.ProductVersion +
           (string.IsNullOrEmpty(licenseState.StatusMessage) ? string.Empty : @" - PS" + licenseState.StatusMessage),
           null,
           null,
           licenseState.ProductVersion,
           message,
           false);
        // The main form is built only after the about box is closed, and it gets the same license
        // state and message.
        Application.Run(about);
        Application.Run(new MainForm(licenseState, message));
    }
}
