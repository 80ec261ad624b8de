/*
 * Starts the activation window after setting up logging, reading the culture and mutex name from
 * app settings and applying the culture. A named mutex lets only one instance run. Any other
 * instance logs an error and exits.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Pridelio.ActivationTool.Core;

namespace Pridelio.ActivationTool {
    internal static class Program {
        [STAThread]
        private static void Main() {
            // Logging comes first so that settings and mutex failures below can be logged.
            InitializeLogging();
            string culture;
            string mutexName;
            CultureInfo cultureInfo;

            bool allSettingsPresent = LoadSettings(out culture, out cultureInfo, out mutexName);
            if (!allSettingsPresent) {
                return;
            }
            ApplyCulture(culture, cultureInfo);

            // A missing setting comes back as null, so this also stops a config without the key.
            if (string.IsNullOrEmpty(mutexName)) {
                LoggerHelper.LogError(CallerValidator.al(394622055));
                return;
            }

            bool onlyInstance;

            // The mutex is requested with initial ownership; onlyInstance is false when the name
            // already exists.
            Mutex instanceMutex = new Mutex(true, CallerValidator.al(394622106) + mutexName, out onlyInstance);
            if (!onlyInstance) {
                LoggerHelper.LogError(CallerValidator.al(394622135));
                return;
            }

            LoggerHelper.LogInfo(CallerValidator.al(394622211));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ActivationToolForm());
            // Keeps the mutex reachable until the form closes, so it is not collected and released
            // while the window is open.
            GC.KeepAlive(instanceMutex);
        }

        private static void InitializeLogging() {
            log4net.Config.XmlConfigurator.Configure();
            LoggerHelper.Initialize(log4net.LogManager.GetLogger(typeof(Program)));
        }

        /// <summary>
        /// Culture and cultureInfo start from a fixed default; false is returned only when reading
        /// the configuration throws ConfigurationErrorsException.
        /// </summary>
        private static bool LoadSettings(out string culture, out CultureInfo cultureInfo, out string mutexName) {
            mutexName = string.Empty;
            culture = CallerValidator.al(394623290);
            cultureInfo = new CultureInfo(culture);
            try {
                mutexName = ConfigurationManager.AppSettings[CallerValidator.al(394624203)];
                culture = ConfigurationManager.AppSettings[CallerValidator.al(394624298)];
            } catch (ConfigurationErrorsException) {
                LoggerHelper.LogError(CallerValidator.al(394622236));
                return false;
            }
            return true;
        }

        /// <summary>
        /// If the configured name is null or unknown, CultureInfo throws and the default passed in
        /// from LoadSettings is applied instead.
        /// </summary>
        private static void ApplyCulture(string culture, CultureInfo cultureInfo) {
            try {
                cultureInfo = new CultureInfo(culture);
            } catch (Exception) {
                LoggerHelper.LogError(CallerValidator.al(394622272));
            }

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
