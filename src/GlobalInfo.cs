/*
 * Holds shared descriptive metadata for derived info types as public serializable fields: version,
 * name, identifiers, owner and project ids, defaults, location, offline flag, status and a
 * read-only flag. It also renders a subset of these fields as localized text. The caption for each
 * field comes from a static property. Most of these fetch a localized string from the resource
 * manager on first use and keep it in a static field for later calls; two return fixed literals.
 * ToString combines those captions with the instance values, so a derived instance needs no setup
 * before it can be printed.
 */
using System;
using System.Text;
using RentaZo.Common;

namespace RentaZo.SharedData
{
    /// <summary>
    /// Runtime serialization includes every instance field below; the static caption caches are
    /// never serialized, so a deserialized object reads captions from the current process's cache.
    /// </summary>
    [Serializable()]
    public abstract class GlobalInfo
    {
        #region data members
        /// <summary>
        /// Starts at 1; ToString prints it as a plain decimal number.
        /// </summary>
        public int Version = 1;
        public string Name = "";
        /// <summary>
        /// Guid.Empty until assigned; ToString writes it in the default hyphenated format.
        /// </summary>
        public Guid Guid = Guid.Empty;
        /// <summary>
        /// Kept apart from Guid and not written by ToString.
        /// </summary>
        public Guid OriginalGuid = Guid.Empty;
        public string AuthorInfo = "";
        public string Description = "";
        public string ClientID = string.Empty;
        public string ProjectID = string.Empty;
        public string DefaultDomain = "";
        public string DefaultSubject = "";
        public string Directory = "";
        public string Url = "";
        /// <summary>
        /// Defaults to true, unlike ReadOnly; like Status, Directory, Url and OriginalGuid, it is
        /// not part of the ToString output.
        /// </summary>
        public bool AvailableOffline = true;

        /// <summary>
        /// Normal is the enum's 0 value, so this equals default(StatusEnum).
        /// </summary>
        public StatusEnum Status = StatusEnum.Normal;

        public bool ReadOnly = false;

        #endregion

        #region captions
        /// <summary>
        /// Lazy cache where null means not yet loaded; if GetString returns null, the lookup is
        /// simply repeated on the next access. Every cached caption below follows this same
        /// pattern.
        /// </summary>
        private static string capVersion_;
        protected static string capVersion
        {
            get 
            { 
                // GetExecutingAssembly returns the assembly holding this getter, so the key
                // resolves against this class's resources even when a derived class in another
                // assembly triggers it.
                if (capVersion_ == null) 
                    capVersion_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Version");

                return capVersion_;
            }
        }
        private static string capName_;
        protected static string capName
        {
            get 
            { 
                if (capName_ == null) 
                    capName_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Name");

                return capName_;
            }
        }
        private static string capLanguages_;
        protected static string capLanguages
        {
            get 
            { 
                if (capLanguages_ == null) 
                    capLanguages_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Languages");

                return capLanguages_;
            }
        }
        private static string capAuthorInfo_;
        protected static string capAuthorInfo
        {
            get 
            { 
                if (capAuthorInfo_ == null) 
                    capAuthorInfo_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.AuthorInfo");

                return capAuthorInfo_;
            }
        }
        private static string capDescription_;
        protected static string capDescription
        {
            get 
            { 
                if (capDescription_ == null) 
                    capDescription_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Description");

                return capDescription_;
            }
        }
        private static string capType_;
        protected static string capType
        {
            get 
            { 
                if (capType_ == null) 
                    capType_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Type");

                return capType_;
            }
        }
        private static string capDirectory_;
        protected static string capDirectory
        {
            get 
            { 
                if (capDirectory_ == null) 
                    capDirectory_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Directory");

                return capDirectory_;
            }
        }
        /// <summary>
        /// Returns a fixed literal instead of a resource lookup, so it needs no cache and reads the
        /// same in every language.
        /// </summary>
        protected static string capUrl
        {
            get 
            { 
                return "Url";
            }
        }
        private static string capClientID_;
        protected static string capClientID
        {
            get 
            { 
                if (capClientID_ == null) 
                    capClientID_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.ClientID");

                return capClientID_;
            }
        }
        private static string capProjectID_;
        protected static string capProjectID
        {
            get 
            { 
                if (capProjectID_ == null) 
                    capProjectID_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.ProjectID");

                return capProjectID_;
            }
        }
        private static string capDefaultDomain_;
        protected static string capDefaultDomain
        {
            get 
            { 
                if (capDefaultDomain_ == null) 
                    capDefaultDomain_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.DefaultDomain");

                return capDefaultDomain_;
            }
        }
        private static string capDefaultSubject_;
        protected static string capDefaultSubject
        {
            get 
            { 
                if (capDefaultSubject_ == null) 
                    capDefaultSubject_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.DefaultSubject");

                return capDefaultSubject_;
            }
        }
        /// <summary>
        /// Like capUrl, fixed text with no lookup.
        /// </summary>
        protected static string capGuid
        {
            get 
            { 
                return "Guid";
            }
        }
        private static string capReadonly_;
        protected static string capReadonly
        {
            get 
            { 
                if (capReadonly_ == null) 
                    capReadonly_ = RentaZoResourceManager.Instance.GetString(System.Reflection.Assembly.GetExecutingAssembly(),
                        "Common.Readonly");

                return capReadonly_;
            }
        }
        #endregion

        /// <summary>
        /// Values are explicit; renumbering them would change what already stored or serialized
        /// integers map to.
        /// </summary>
        public enum StatusEnum
        {
            Normal = 0,
            NoLongerRegisteredOnServer = 1
        }

        #region overrides
        /// <summary>
        /// Builds one "caption: value" line per field in a fixed order: version, name, guid,
        /// author, description, client, project, domain, subject, read-only. For Version 1 and Name
        /// "Demo", the output starts with the Version caption, ": 1", CRLF, then the Name caption,
        /// ": Demo", CRLF. Fields not appended here are left out.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            str.Append(GlobalInfo.capVersion);
            str.Append(": ");
            str.Append(Version);
            // A literal "\r\n" rather than Environment.NewLine keeps the separator CRLF on every
            // platform, including after the last line.
            str.Append("\r\n");

            str.Append(GlobalInfo.capName);
            str.Append(": ");
            str.Append(Name);
            str.Append("\r\n");

            str.Append(GlobalInfo.capGuid);
            str.Append(": ");
            // Append(object) calls Guid.ToString(), which gives the default hyphenated format.
            str.Append(Guid);
            str.Append("\r\n");

            str.Append(GlobalInfo.capAuthorInfo);
            str.Append(": ");
            str.Append(AuthorInfo);
            str.Append("\r\n");

            str.Append(GlobalInfo.capDescription);
            str.Append(": ");
            str.Append(Description);
            str.Append("\r\n");
                
            str.Append(GlobalInfo.capClientID);
            str.Append(": ");
            str.Append(ClientID);
            str.Append("\r\n");

            str.Append(GlobalInfo.capProjectID);
            str.Append(": ");
            str.Append(ProjectID);
            str.Append("\r\n");

            str.Append(GlobalInfo.capDefaultDomain);
            str.Append(": ");
            str.Append(DefaultDomain);
            str.Append("\r\n");

            str.Append(GlobalInfo.capDefaultSubject);
            str.Append(": ");
            str.Append(DefaultSubject);
            str.Append("\r\n");

            str.Append(GlobalInfo.capReadonly);
            str.Append(": ");
            // ReadOnly is the only value formatted through the resource manager's BoolToString
            // rather than its own ToString.
            str.Append(RentaZoResourceManager.Instance.BoolToString(ReadOnly));
            str.Append("\r\n");

            return str.ToString();
        }
        #endregion

    }
}
