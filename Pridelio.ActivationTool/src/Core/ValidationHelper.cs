/*
 * Checks a token, user name and password, returning false at the first failing check and showing
 * its message when _showError is set. A token must be 36 ASCII letters or digits and start with
 * one of the current SWIDs.
 */
using System;
using System.Text.RegularExpressions;
using Pridelio.ActivationTool.Properties;
using System.Windows.Forms;

namespace Pridelio.ActivationTool.Core
{
    class ValidationHelper
    {
        /// <summary>
        /// When false, the checks still return false, but no dialog appears.
        /// </summary>
        bool _showError;
        Form _parent;

        /// <summary>
        /// Prefixes a valid token must start with; replaced by SetSWIDs.
        /// </summary>
        string[] _swids;

        internal ValidationHelper(string[] swIds, bool showError, Form parent)
        {
            _swids = swIds;
            _showError = showError;
            _parent = parent;
        }

        internal virtual bool ValidateToken(string token)
        {
            return IsTokenValid(token);
        }

        internal virtual bool ValidateInput(string token, string userName, string userPsw)
        {
            // Short-circuits, so only the first failure shows a message; e.g. an empty name shows
            // 400 and the token is never checked.
            return IsUserNameValid(userName) && IsUserPasswordValid(userPsw) && ValidateToken(token);
        }

        internal void SetSWIDs(string[] swids)
        {
            _swids = swids;
        }

        void ShowErrorMessage(int errorCode)
        {
            string msg = string.Empty;
            // Codes 101, 103, 402, 403 and any unlisted code leave msg empty, and the dialog below
            // then shows that empty text.
            switch (errorCode)
            {
                case 102: msg = Resources.ErrorTokenIsEmpty; break;
                case 100: msg = Resources.ErrorTokenIsNotValid; break;
                case 104: msg = Resources.ErrorTokenIsNotForThisProduct; break;

                case 400: msg = Resources.ErrorNameIsEmpty; break;
                case 404: msg = Resources.ErrorNameIsInvalid; break;
                case 401: msg = Resources.ErrorPasswordIsEmpty; break;

                case 101: break;
                case 103: break;
                case 402: break;
                case 403: break;

            }

            if (_showError)
            {
                CustomMessageBox cmb = new CustomMessageBox(msg);
                cmb.StartPosition = FormStartPosition.CenterParent;
                cmb.ShowDialog(_parent);
                cmb.Dispose();
            }

        }

        /// <summary>
        /// Checks stop at the first failure; e.g. a 35-character token fails the pattern with 100
        /// and is never compared with the SWIDs.
        /// </summary>
        internal virtual bool IsTokenValid(string token)
        {
            if (String.IsNullOrEmpty(token))
            {
                ShowErrorMessage(102);
                return false;
            }

            // Any string that contains 36 digits or letters ONLY
            Regex rgx = new Regex("^[a-zA-Z0-9]{36}$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (!rgx.IsMatch(token))
            {
                ShowErrorMessage(100);
                return false;
            }

            if (!TokenContainsSwId(token))
            {
                ShowErrorMessage(104);
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when any SWID is a prefix of the token. An empty list gives false, while an empty
        /// SWID string matches every token. StartsWith without a comparison argument uses the
        /// current culture.
        /// </summary>
        bool TokenContainsSwId(string token)
        {
            bool result = false;

            foreach (var swid in _swids)
            {
                if (token.StartsWith(swid))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        internal virtual bool IsUserNameValid(string username)
        {
            if (String.IsNullOrEmpty(username))
            {
                ShowErrorMessage(400);
                return false;
            }

            // any data except spaces
            Regex rgx = new Regex(@"\S");

            // Needs at least one non-whitespace character, so "   " passes the empty check but
            // fails here with 404.
            if(!rgx.IsMatch(username))
            {
                ShowErrorMessage(404);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only emptiness is checked; any non-empty password, even whitespace, passes.
        /// </summary>
        internal virtual bool IsUserPasswordValid(string password)
        {
            if (String.IsNullOrEmpty(password))
            {
                ShowErrorMessage(401);
                return false;
            }

            return true;

        }

    }
}
