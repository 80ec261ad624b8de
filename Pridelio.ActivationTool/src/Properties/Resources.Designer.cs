namespace Pridelio.ActivationTool.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(CallerValidator.al(394622326), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ActivateBtnTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622375), resourceCulture);
            }
        }

        internal static string ActivationHeaderText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622398), resourceCulture);
            }
        }

        internal static string ActivationOfflineModeMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622421), resourceCulture);
            }
        }

        internal static string AskLicenseMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622460), resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap BackgroundLarge {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394622488), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BackgroundSmall {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394622514), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BindBtnTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622532), resourceCulture);
            }
        }

        internal static string BindingHeaderText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622555), resourceCulture);
            }
        }

        internal static string BindingNoConnectionMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622579), resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap button_background {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394622612), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap button_background_small {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394622636), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CancelBtnTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622670), resourceCulture);
            }
        }

        internal static string CancellationHeaderText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622691), resourceCulture);
            }
        }

        internal static string CancellationOfflineModeMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622716), resourceCulture);
            }
        }

        internal static string CloseBtnTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622757), resourceCulture);
            }
        }

        internal static string ErrorMessageTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622777), resourceCulture);
            }
        }

        internal static string ErrorNameIsEmpty {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622801), resourceCulture);
            }
        }

        internal static string ErrorNameIsInvalid {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622824), resourceCulture);
            }
        }

        internal static string ErrorPasswordIsEmpty {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622849), resourceCulture);
            }
        }

        internal static string ErrorSaveLicense {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622876), resourceCulture);
            }
        }

        internal static string ErrorSaveRequest {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622903), resourceCulture);
            }
        }

        internal static string ErrorTokenIsEmpty {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622926), resourceCulture);
            }
        }

        internal static string ErrorTokenIsNotForThisProduct {
            get {
                return ResourceManager.GetString(CallerValidator.al(394622950), resourceCulture);
            }
        }

        internal static string ErrorTokenIsNotValid {
            get {
                return ResourceManager.GetString(CallerValidator.al(394618890), resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap footer {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394618913), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string FormTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394618930), resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap header {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394618946), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394618959), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string InputInstallationIdMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394618970), resourceCulture);
            }
        }

        internal static string InputTokenMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619007), resourceCulture);
            }
        }

        internal static string InstallationIdValidationMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619035), resourceCulture);
            }
        }

        internal static string LicenseValidationMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619073), resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap message_box_background {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394619108), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap message_box_background_large {
            get {
                object obj = ResourceManager.GetObject(CallerValidator.al(394619137), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ReactivateBtnTitle {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619172), resourceCulture);
            }
        }

        internal static string ReactivationHeaderText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619197), resourceCulture);
            }
        }

        internal static string ReactivationOfflineModeMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619230), resourceCulture);
            }
        }

        internal static string RequestNotSavedMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619271), resourceCulture);
            }
        }

        internal static string SaveRequestMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619300), resourceCulture);
            }
        }

        internal static string UninstallationOfflineModeMessageText {
            get {
                return ResourceManager.GetString(CallerValidator.al(394619329), resourceCulture);
            }
        }
    }
}
