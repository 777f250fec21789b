namespace TelteTia
{
    /// <summary>
    /// Generated from the resource file by StronglyTypedResourceBuilder; each property key must
    /// match the resource name exactly. ResourceManager.GetString returns null for a missing key,
    /// so a renamed entry shows up as null text rather than an error.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class SCSStrings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SCSStrings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use with no lock. Two threads arriving together
                // may each build one, and the last assignment wins; both read the same embedded
                // resources.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded .resources name built from the
                    // namespace and file. If it does not, every lookup below fails at runtime.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelteTia.SCSStrings", typeof(SCSStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            // Null by default, and a null culture makes ResourceManager use the calling thread's
            // CurrentUICulture. Setting it applies one culture to every string below.
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string button_apply
        {
            get
            {
                return ResourceManager.GetString("button_apply", resourceCulture);
            }
        }

        internal static string button_Cancel
        {
            get
            {
                return ResourceManager.GetString("button_Cancel", resourceCulture);
            }
        }

        internal static string button_chooseFolder
        {
            get
            {
                return ResourceManager.GetString("button_chooseFolder", resourceCulture);
            }
        }

        internal static string button_close
        {
            get
            {
                return ResourceManager.GetString("button_close", resourceCulture);
            }
        }

        internal static string button_done
        {
            get
            {
                return ResourceManager.GetString("button_done", resourceCulture);
            }
        }

        internal static string button_fileLink
        {
            get
            {
                return ResourceManager.GetString("button_fileLink", resourceCulture);
            }
        }

        internal static string button_login
        {
            get
            {
                return ResourceManager.GetString("button_login", resourceCulture);
            }
        }

        internal static string button_logout
        {
            get
            {
                return ResourceManager.GetString("button_logout", resourceCulture);
            }
        }

        internal static string button_next
        {
            get
            {
                return ResourceManager.GetString("button_next", resourceCulture);
            }
        }

        internal static string button_prev
        {
            get
            {
                return ResourceManager.GetString("button_prev", resourceCulture);
            }
        }

        internal static string button_publicURL
        {
            get
            {
                return ResourceManager.GetString("button_publicURL", resourceCulture);
            }
        }

        internal static string button_save
        {
            get
            {
                return ResourceManager.GetString("button_save", resourceCulture);
            }
        }

        internal static string check_passcode
        {
            get
            {
                return ResourceManager.GetString("check_passcode", resourceCulture);
            }
        }

        internal static string check_promptDir
        {
            get
            {
                return ResourceManager.GetString("check_promptDir", resourceCulture);
            }
        }

        internal static string check_proxy
        {
            get
            {
                return ResourceManager.GetString("check_proxy", resourceCulture);
            }
        }

        internal static string check_proxyValidate
        {
            get
            {
                return ResourceManager.GetString("check_proxyValidate", resourceCulture);
            }
        }

        internal static string dialog_title_warning
        {
            get
            {
                return ResourceManager.GetString("dialog_title_warning", resourceCulture);
            }
        }

        internal static string error_no_network
        {
            get
            {
                return ResourceManager.GetString("error_no_network", resourceCulture);
            }
        }

        internal static string error_no_permission_to_filelink
        {
            get
            {
                return ResourceManager.GetString("error_no_permission_to_filelink", resourceCulture);
            }
        }

        internal static string label_defaultFolder
        {
            get
            {
                return ResourceManager.GetString("label_defaultFolder", resourceCulture);
            }
        }

        internal static string label_empty
        {
            get
            {
                return ResourceManager.GetString("label_empty", resourceCulture);
            }
        }

        internal static string label_expirePrefix
        {
            get
            {
                return ResourceManager.GetString("label_expirePrefix", resourceCulture);
            }
        }

        internal static string label_expireSuffix
        {
            get
            {
                return ResourceManager.GetString("label_expireSuffix", resourceCulture);
            }
        }

        internal static string label_loading
        {
            get
            {
                return ResourceManager.GetString("label_loading", resourceCulture);
            }
        }

        internal static string label_loginPage
        {
            get
            {
                return ResourceManager.GetString("label_loginPage", resourceCulture);
            }
        }

        internal static string label_loginPageTag
        {
            get
            {
                return ResourceManager.GetString("label_loginPageTag", resourceCulture);
            }
        }

        internal static string label_password
        {
            get
            {
                return ResourceManager.GetString("label_password", resourceCulture);
            }
        }

        internal static string label_port
        {
            get
            {
                return ResourceManager.GetString("label_port", resourceCulture);
            }
        }

        internal static string label_proxyServer
        {
            get
            {
                return ResourceManager.GetString("label_proxyServer", resourceCulture);
            }
        }

        internal static string label_server
        {
            get
            {
                return ResourceManager.GetString("label_server", resourceCulture);
            }
        }

        internal static string label_serverPageTag
        {
            get
            {
                return ResourceManager.GetString("label_serverPageTag", resourceCulture);
            }
        }

        internal static string label_settingPage
        {
            get
            {
                return ResourceManager.GetString("label_settingPage", resourceCulture);
            }
        }

        internal static string label_settingPageTag
        {
            get
            {
                return ResourceManager.GetString("label_settingPageTag", resourceCulture);
            }
        }

        internal static string label_username
        {
            get
            {
                return ResourceManager.GetString("label_username", resourceCulture);
            }
        }

        internal static string login_error_account_format
        {
            get
            {
                return ResourceManager.GetString("login_error_account_format", resourceCulture);
            }
        }

        internal static string login_error_not_fill_all
        {
            get
            {
                return ResourceManager.GetString("login_error_not_fill_all", resourceCulture);
            }
        }

        internal static string login_error_port_format
        {
            get
            {
                return ResourceManager.GetString("login_error_port_format", resourceCulture);
            }
        }

        internal static string login_error_proxy_port_format
        {
            get
            {
                return ResourceManager.GetString("login_error_proxy_port_format", resourceCulture);
            }
        }

        internal static string login_error_proxy_server_format
        {
            get
            {
                return ResourceManager.GetString("login_error_proxy_server_format", resourceCulture);
            }
        }

        internal static string login_error_server_format
        {
            get
            {
                return ResourceManager.GetString("login_error_server_format", resourceCulture);
            }
        }

        internal static string login_error_username_format
        {
            get
            {
                return ResourceManager.GetString("login_error_username_format", resourceCulture);
            }
        }

        internal static string message_cannot_reg_device
        {
            get
            {
                return ResourceManager.GetString("message_cannot_reg_device", resourceCulture);
            }
        }

        internal static string message_login_successed
        {
            get
            {
                return ResourceManager.GetString("message_login_successed", resourceCulture);
            }
        }

        internal static string message_login_successed_first
        {
            get
            {
                return ResourceManager.GetString("message_login_successed_first", resourceCulture);
            }
        }

        internal static string message_logout
        {
            get
            {
                return ResourceManager.GetString("message_logout", resourceCulture);
            }
        }

        internal static string msg_remove_previous_data
        {
            get
            {
                return ResourceManager.GetString("msg_remove_previous_data", resourceCulture);
            }
        }

        internal static string pie_usage_recycle
        {
            get
            {
                return ResourceManager.GetString("pie_usage_recycle", resourceCulture);
            }
        }

        internal static string pie_usage_total
        {
            get
            {
                return ResourceManager.GetString("pie_usage_total", resourceCulture);
            }
        }

        internal static string pie_usage_used
        {
            get
            {
                return ResourceManager.GetString("pie_usage_used", resourceCulture);
            }
        }

        internal static string retcode_device_not_allow
        {
            get
            {
                return ResourceManager.GetString("retcode_device_not_allow", resourceCulture);
            }
        }

        internal static string retcode_infected_and_no_passed
        {
            get
            {
                return ResourceManager.GetString("retcode_infected_and_no_passed", resourceCulture);
            }
        }

        internal static string retcode_mk_invalid
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_invalid", resourceCulture);
            }
        }

        internal static string retcode_mk_required
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_required", resourceCulture);
            }
        }

        internal static string retcode_mk_waiting
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_waiting", resourceCulture);
            }
        }

        internal static string retcode_no_device
        {
            get
            {
                return ResourceManager.GetString("retcode_no_device", resourceCulture);
            }
        }

        internal static string retcode_session_expire
        {
            get
            {
                return ResourceManager.GetString("retcode_session_expire", resourceCulture);
            }
        }

        internal static string ribbon_insertLink
        {
            get
            {
                return ResourceManager.GetString("ribbon_insertLink", resourceCulture);
            }
        }

        internal static string ribbon_uploadFile
        {
            get
            {
                return ResourceManager.GetString("ribbon_uploadFile", resourceCulture);
            }
        }

        internal static string setting_passcode_empty
        {
            get
            {
                return ResourceManager.GetString("setting_passcode_empty", resourceCulture);
            }
        }

        internal static string text_default_folder_name
        {
            get
            {
                return ResourceManager.GetString("text_default_folder_name", resourceCulture);
            }
        }

        internal static string winTitle_fileUploader
        {
            get
            {
                return ResourceManager.GetString("winTitle_fileUploader", resourceCulture);
            }
        }

        internal static string winTitle_finalPrompt
        {
            get
            {
                return ResourceManager.GetString("winTitle_finalPrompt", resourceCulture);
            }
        }

        internal static string winTitle_linkInsertion
        {
            get
            {
                return ResourceManager.GetString("winTitle_linkInsertion", resourceCulture);
            }
        }

        internal static string winTitle_newFolderName
        {
            get
            {
                return ResourceManager.GetString("winTitle_newFolderName", resourceCulture);
            }
        }

        internal static string winTitle_UploadFolder
        {
            get
            {
                return ResourceManager.GetString("winTitle_UploadFolder", resourceCulture);
            }
        }
    }
}
