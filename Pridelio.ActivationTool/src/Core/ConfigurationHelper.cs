using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// The tool's settings from its App.config. Folders and files given relative are taken under the
    /// all-users application data folder.
    /// </summary>
    internal class ConfigurationHelper
    {
        readonly NameValueCollection _settings;

        internal ConfigurationHelper() : this(ConfigurationManager.AppSettings)
        {
        }

        internal ConfigurationHelper(NameValueCollection settings)
        {
            _settings = settings;
        }

        internal string DataExchangeServiceUrl
        {
            get { return _settings["DataExchangeServiceUrl"]; }
        }

        /// <summary>
        /// When true, DefaultResult and the default codes replace the outcome of an operation.
        /// </summary>
        internal bool EnableDefaultResult
        {
            get { return Flag("EnableDefaultResult"); }
        }

        internal bool DefaultResult
        {
            get { return Flag("DefaultResult"); }
        }

        internal int DefaultErrorCode
        {
            get { return Number("DefaultErrorCode"); }
        }

        internal int DefaultErrorSubCode
        {
            get { return Number("DefaultErrorSubCode"); }
        }

        internal string LicensesFolder
        {
            get { return DataPath("LicensesFolder"); }
        }

        internal string InstallationsFile
        {
            get { return DataPath("InstallationsFile"); }
        }

        /// <summary>
        /// The IPC port shared with the product: both build their channel names from it.
        /// </summary>
        internal string Port
        {
            get { return _settings["port"]; }
        }

        bool Flag(string key)
        {
            bool value;
            return bool.TryParse(_settings[key], out value) && value;
        }

        int Number(string key)
        {
            int value;
            return int.TryParse(_settings[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        string DataPath(string key)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Environment.ExpandEnvironmentVariables(_settings[key] ?? string.Empty));
        }
    }
}
