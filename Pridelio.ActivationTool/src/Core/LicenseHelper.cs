using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Pridelio.ActivationTool.Exceptions;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// The licences folder: licence XML files, one for each installation, signed by the licence
    /// server and verified with the product's public key.
    /// </summary>
    internal class LicenseHelper
    {
        readonly string _folder;
        readonly InstallationHelper _installationHelper;
        readonly XmlRsaManager _rsaManager;

        internal LicenseHelper(ConfigurationHelper configHelper, InstallationHelper installationHelper, XmlRsaManager rsaManager)
        {
            _folder = configHelper.LicensesFolder;
            _installationHelper = installationHelper;
            _rsaManager = rsaManager;
        }

        internal virtual void CreateDirectoryAndCheckAccessRights()
        {
            try
            {
                Directory.CreateDirectory(_folder);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 507, ex.Message, ex);
            }
            InstallationHelper.CheckWriteAccess(_folder, 518);
        }

        /// <summary>
        /// Accepts only well-formed XML that carries a valid signature of the product's key.
        /// </summary>
        internal virtual XmlDocument ParseToValidXmlLicense(string licenseContent)
        {
            var doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(licenseContent);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 514, ex.Message, ex);
            }
            if (!_rsaManager.VerifyXmlSignature(doc))
            {
                throw new ErrorCodeException(5, 515);
            }
            return doc;
        }

        internal virtual string SaveOrUpdateLicense(XmlDocument xmlLicense, int installationId)
        {
            string path = Path.Combine(_folder, installationId + ".xml");
            try
            {
                xmlLicense.Save(path);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 517, ex.Message, ex);
            }
            return path;
        }

        internal virtual void SaveOrUpdateLicense(string path, byte[] license)
        {
            try
            {
                File.WriteAllBytes(path, license);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 517, ex.Message, ex);
            }
        }

        internal virtual byte[] FileToBytes(string path)
        {
            try
            {
                return File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 501, ex.Message, ex);
            }
        }

        internal virtual void DeleteXmlLicense(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(5, 502, ex.Message, ex);
            }
        }

        /// <summary>
        /// The licence paths of the installations whose licence file is valid; the records of the
        /// others are removed from the installations file.
        /// </summary>
        internal virtual List<string> GetValidXmlLicensePathesAndRemoveInvalidInstallations()
        {
            List<Installation> installations = _installationHelper.GetAll();
            List<Installation> valid = GetAllValidAndUnboundInstallations(installations);
            if (valid.Count != installations.Count)
            {
                _installationHelper.SaveAll(valid);
            }
            return valid.Select(i => i.Path).ToList();
        }

        /// <summary>
        /// The installations whose licence file reads and verifies. A licence file carries no
        /// binding of its own, so every valid one is open to binding.
        /// </summary>
        internal virtual List<Installation> GetAllValidAndUnboundInstallations(List<Installation> installations)
        {
            return installations.Where(i => IsValid(i.Path)).ToList();
        }

        bool IsValid(string path)
        {
            try
            {
                ParseToValidXmlLicense(File.ReadAllText(path));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
