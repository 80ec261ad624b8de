/*
 * Keeps the installation records in one XML file whose path comes from the configuration: an
 * Installations root holding Installation elements that carry id and path attributes. Every change
 * reads the whole file with GetAll, edits the list in memory and rewrites the file with SaveAll.
 * Records are matched by installation id, and a missing file reads as having no records. Failures
 * are wrapped in ErrorCodeException with an ActivationTool sub-code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Pridelio.ActivationTool.Exceptions;
using Pridelio.Shared;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// The installations file: one record (installation id, licence path) for each activated
    /// installation. The file is kept for the product installation the configuration names, so the
    /// records of "the products" are all of its records.
    /// </summary>
    internal class InstallationHelper
    {
        readonly string _file;

        internal InstallationHelper(ConfigurationHelper configHelper)
        {
            _file = configHelper.InstallationsFile;
        }

        /// <summary>
        /// Creating a folder that already exists does nothing; the probe then tells a folder that
        /// cannot be created apart from one that cannot be written, each with its own sub-code.
        /// </summary>
        internal virtual void CreateDirectoryAndCheckAccessRights()
        {
            string folder = Path.GetDirectoryName(_file);
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotCreateInstallationsFileFolder, ex.Message, ex);
            }
            CheckWriteAccess(folder, ErrorCodes.ActivationTool.NoAccessToInstallationsFileFolder);
        }

        /// <summary>
        /// Writes and removes a probe file, so a folder that cannot be written fails with the code.
        /// </summary>
        internal static void CheckWriteAccess(string folder, int subCode)
        {
            try
            {
                // A random file name keeps the probe from overwriting an existing file.
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, subCode, ex.Message, ex);
            }
        }

        internal virtual List<Installation> GetAll()
        {
            var installations = new List<Installation>();
            // A missing file means there are no installations, not an error.
            if (!File.Exists(_file)) return installations;
            XDocument doc;
            try
            {
                // A file that cannot be read or parsed reports the same sub-code as a failed save.
                doc = XDocument.Load(_file);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotUpdateInstallationsFile, ex.Message, ex);
            }
            // Only direct Installation children of the root are read, and the root's name is not
            // checked.
            foreach (XElement element in doc.Root.Elements("Installation"))
            {
                int id;
                // A missing or non-numeric id aborts the whole read, while a missing path
                // attribute only gives a null path.
                if (!int.TryParse((string)element.Attribute("id"), out id))
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.InstallationFileMissingId);
                }
                installations.Add(new Installation(id, (string)element.Attribute("path")));
            }
            return installations;
        }

        internal virtual void SaveAll(List<Installation> installations)
        {
            try
            {
                // The whole file is rewritten, and a null path is stored as an empty string, so it
                // reads back as "" rather than null.
                new XDocument(new XElement("Installations",
                    installations.Select(i => new XElement("Installation", new XAttribute("id", i.InstallationId), new XAttribute("path", i.Path ?? string.Empty))))).Save(_file);
            }
            catch (Exception ex)
            {
                throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotUpdateInstallationsFile, ex.Message, ex);
            }
        }

        internal virtual void SaveAllForProducts(List<Installation> installations, IEnumerable<string> swIds)
        {
            // Writes the full list with SaveAll; swIds does not select which records are written.
            SaveAll(installations);
        }

        internal virtual List<Installation> GetAllForProduct(string[] swIds)
        {
            // Returns every record; swIds does not select any of them.
            return GetAll();
        }

        internal virtual List<Installation> GetAllByIds(List<int> installationIds)
        {
            // Ids with no record are skipped, and the result keeps the file's order.
            return GetAll().Where(i => installationIds.Contains(i.InstallationId)).ToList();
        }

        internal virtual void AddOrUpdate(Installation installation)
        {
            List<Installation> installations = GetAll();
            // Removing and then appending replaces any record with the same id and moves it to the
            // end: records 1, 2, 3 plus a new 2 are saved as 1, 3, 2.
            RemoveIfContains(installations, installation.InstallationId);
            installations.Add(installation);
            SaveAll(installations);
        }

        internal virtual void RemoveAll(List<Installation> installations)
        {
            List<Installation> all = GetAll();
            // Records are removed by id, so the list passed in need not hold the same objects.
            all.RemoveAll(i => Contains(installations, i.InstallationId));
            SaveAll(all);
        }

        /// <summary>
        /// Deletes the installations file once it holds no record.
        /// </summary>
        internal virtual void ClearIfEmpty()
        {
            // Counting needs a full read, so a file with a bad id throws here instead of being
            // deleted.
            if (File.Exists(_file) && GetAll().Count == 0)
            {
                try
                {
                    File.Delete(_file);
                }
                catch (Exception ex)
                {
                    throw new ErrorCodeException(ErrorCodes.ActivationToolCode, ErrorCodes.ActivationTool.CannotDeleteInstallationFile, ex.Message, ex);
                }
            }
        }

        internal virtual Installation GetOneById(List<Installation> installations, int installationId)
        {
            // Returns null when no record has the id.
            return installations.FirstOrDefault(i => i.InstallationId == installationId);
        }

        internal virtual List<int> GetAllIds(List<Installation> installations)
        {
            return installations.Select(i => i.InstallationId).ToList();
        }

        internal virtual bool Contains(List<Installation> installations, int installationId)
        {
            return installations.Any(i => i.InstallationId == installationId);
        }

        internal virtual void RemoveIfContains(List<Installation> installations, int installationId)
        {
            // Removes every record with the id, so duplicates go as well.
            installations.RemoveAll(i => i.InstallationId == installationId);
        }
    }
}
