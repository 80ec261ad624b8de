/*
 * Returns a machine id kept in the registry; on first use it builds the id from a hash of the
 * machine name, processor count and OS version and stores it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using Pridelio.ActivationTool.Exceptions;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// The client machine id (CMID) the licence server binds licences to: read from the registry, or
    /// computed from the machine once and stored there.
    /// </summary>
    internal class ClientMachineIdHelper
    {
        const string KeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Pridelio\ActivationTool";
        const string ValueName = "CMID";

        internal virtual string GetCMID()
        {
            try
            {
                // GetValue gives null when the key or value is missing, and the cast with as gives
                // null for a value that is not a string, so either case leads to a new id.
                string cmid = Registry.GetValue(KeyName, ValueName, null) as string;
                if (string.IsNullOrEmpty(cmid))
                {
                    cmid = ComputeCMID();
                    // Stored so that later calls return the same id even if the hashed inputs
                    // change.
                    Registry.SetValue(KeyName, ValueName, cmid);
                }
                return cmid;
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError("The client machine id cannot be read or computed.", ex);
                // Any failure, including missing registry rights, is logged and rethrown as
                // ErrorCodeException, the type that RunOffline and the binding path turn into
                // results.
                throw new ErrorCodeException(5, 506, ex.Message, ex);
            }
        }

        static string ComputeCMID()
        {
            string machine = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.VersionString;
            using (SHA256 sha = SHA256.Create())
            {
                // The 32 hash bytes become 64 uppercase hex characters once BitConverter's dashes
                // are removed.
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(machine))).Replace("-", string.Empty);
            }
        }
    }
}
