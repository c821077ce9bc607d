/*
 * Gives the program typed access to its configuration through one shared Settings instance,
 * reached by Default. Each property reads its value from the settings store by name and casts it
 * to the property's type, falling back to the DefaultSettingValue text when the store has none.
 * Application-scoped values have only getters and cannot be changed at run time. User-scoped ones
 * also have setters, are kept per user, and are written back only when Save is called. The
 * database connection string is the one value computed on each read, by substituting the
 * DataDirectory path the running domain holds.
 */
namespace HMI_DataLogger.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so reads and writes from several threads are serialized.
        /// Every caller of Default shares this instance, so a value set in one place is seen
        /// everywhere.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        
        /// <summary>
        /// Application-scoped, so there is no setter. The default text has no root, so it names a
        /// folder relative to whatever base a caller joins it with.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Example Instruments Inc\\JalreVel Touch Data Logger")]
        public string AppDataFolder {
            get {
                return ((string)(this["AppDataFolder"]));
            }
        }
        
        /// <summary>
        /// Starts as an empty string, not null, until a value is set; TempPath below works the same
        /// way.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppDataPath {
            get {
                return ((string)(this["AppDataPath"]));
            }
            set {
                this["AppDataPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TempPath {
            get {
                return ((string)(this["TempPath"]));
            }
            set {
                this["TempPath"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 4646 and is application-scoped, so the port changes only through the
        /// configuration, not by assignment in code.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4646")]
        public int TargetIPPort {
            get {
                return ((int)(this["TargetIPPort"]));
            }
        }
        
        /// <summary>
        /// Empty until set; it is stored as text and not parsed here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TargetIPAddr {
            get {
                return ((string)(this["TargetIPAddr"]));
            }
            set {
                this["TargetIPAddr"] = value;
            }
        }
        
        /// <summary>
        /// This is separate from JalreVelDataConnectionString, which is the string the adapters
        /// open their connections from.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string JalreVelConString {
            get {
                return ((string)(this["JalreVelConString"]));
            }
            set {
                this["JalreVelConString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string JalreVelID {
            get {
                return ((string)(this["JalreVelID"]));
            }
            set {
                this["JalreVelID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FilePath {
            get {
                return ((string)(this["FilePath"]));
            }
            set {
                this["FilePath"] = value;
            }
        }
        
        /// <summary>
        /// FormMaximized and FormMinimized are stored as two separate values, and nothing here
        /// stops both from being true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FormMaximized {
            get {
                return ((bool)(this["FormMaximized"]));
            }
            set {
                this["FormMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FormMinimized {
            get {
                return ((bool)(this["FormMinimized"]));
            }
            set {
                this["FormMinimized"] = value;
            }
        }
        
        /// <summary>
        /// Point's converter parses the default text into X 0, Y 0. FormSize's "1389, 722" likewise
        /// becomes width 1389, height 722.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormLocation {
            get {
                return ((global::System.Drawing.Point)(this["FormLocation"]));
            }
            set {
                this["FormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1389, 722")]
        public global::System.Drawing.Size FormSize {
            get {
                return ((global::System.Drawing.Size)(this["FormSize"]));
            }
            set {
                this["FormSize"] = value;
            }
        }
        
        /// <summary>
        /// LastTool and LastLog both start at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastTool {
            get {
                return ((int)(this["LastTool"]));
            }
            set {
                this["LastTool"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastLog {
            get {
                return ((int)(this["LastLog"]));
            }
            set {
                this["LastLog"] = value;
            }
        }
        
        /// <summary>
        /// This setting has no default attribute, so the value is null until a collection is
        /// assigned, and readers must check for null before iterating.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection ColumnWidths {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ColumnWidths"]));
            }
            set {
                this["ColumnWidths"] = value;
            }
        }
        
        /// <summary>
        /// The default graph size is 640 by 480 (GraphWidth by GraphHeight), and GraphFS defaults
        /// to false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("480")]
        public int GraphHeight {
            get {
                return ((int)(this["GraphHeight"]));
            }
            set {
                this["GraphHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("640")]
        public int GraphWidth {
            get {
                return ((int)(this["GraphWidth"]));
            }
            set {
                this["GraphWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GraphFS {
            get {
                return ((bool)(this["GraphFS"]));
            }
            set {
                this["GraphFS"] = value;
            }
        }
        
        /// <summary>
        /// Marked as a connection-string setting and application-scoped, so it is read-only; its
        /// default points below |DataDirectory|.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=|DataDirectory|\\Database\\JalreVelDataLite.db")]
        public string JalreVelDataConnectionString {
            // Replace runs on every read, so DataDirectory must be set before the first adapter
            // call, and a later change affects the next connection. Example: with DataDirectory
            // D:\App the result is Data Source=D:\App\Database\JalreVelDataLite.db. If GetData
            // returns null, Replace drops the token and leaves Data
            // Source=\Database\JalreVelDataLite.db.
            get {
                // |DataDirectory| (set by DataLogger) is joined as text, the way DBSetup builds its
                // path, so this opens the file DBSetup made also where '\' is no path separator.
                return ((string)(this["JalreVelDataConnectionString"])).Replace("|DataDirectory|", (string)global::System.AppDomain.CurrentDomain.GetData("DataDirectory"));
            }
        }
    }
}
