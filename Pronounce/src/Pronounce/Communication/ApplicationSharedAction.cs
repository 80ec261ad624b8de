/*
 * Lets another process reach the main license form through remoting; each call goes straight to
 * the form that was found when this object was created.
 */
using System;
using System.Windows.Forms;
using Pridelio.Shared;

namespace Pronounce.Communication
{
	/// <summary>
	/// Remoting class for license service
	/// </summary>
	public class ApplicationSharedAction : MarshalByRefObject, IApplicationSharedAction
	{
		/// <summary>
		/// Application form of this instance
		/// </summary>
		private LicenseForm form = Application.OpenForms["MainForm"] as LicenseForm;

		/// <summary>
		/// Constructor
		/// </summary>
		public ApplicationSharedAction() { }

		/// <summary>
		/// Notifies license validation result asynchronously
		/// </summary>
		/// <param name="result">Validation result</param>
		public void LicenseValidationResult(ValidationResult result)
		{
			// Requires that, at creation, an open form named MainForm was a LicenseForm, because
			// form is looked up only then.
			form.HandleValidationResult(result);
		}

		/// <summary>
		/// Retrieves SWIDs for which <see cref="SharedHelper.ValidateNetworkLicense"/> should be called
		/// </summary>
		/// <returns>Array of SWIDs</returns>
		public string[] GetSWIDs()
		{
			return form.GetLicenseFiles();            
		}
	}
}
