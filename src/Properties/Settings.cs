using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace LorusFree.Properties
{
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Anonymus")]
        public string Benutzer
        {
            get
            {
                return ((string)(this["Benutzer"]));
            }
            set
            {
                this["Benutzer"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Firma
        {
            get
            {
                return ((string)(this["Firma"]));
            }
            set
            {
                this["Firma"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Strasse
        {
            get
            {
                return ((string)(this["Strasse"]));
            }
            set
            {
                this["Strasse"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Stadt
        {
            get
            {
                return ((string)(this["Stadt"]));
            }
            set
            {
                this["Stadt"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Port
        {
            get
            {
                return ((int)(this["Port"]));
            }
            set
            {
                this["Port"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2400")]
        public int Baudrate
        {
            get
            {
                return ((int)(this["Baudrate"]));
            }
            set
            {
                this["Baudrate"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("254")]
        public int BusAddress
        {
            get
            {
                return ((int)(this["BusAddress"]));
            }
            set
            {
                this["BusAddress"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Opto
        {
            get
            {
                return ((bool)(this["Opto"]));
            }
            set
            {
                this["Opto"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Language
        {
            get
            {
                return ((int)(this["Language"]));
            }
            set
            {
                this["Language"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int OptoLen
        {
            get
            {
                return ((int)(this["OptoLen"]));
            }
            set
            {
                this["OptoLen"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool USB
        {
            get
            {
                return ((bool)(this["USB"]));
            }
            set
            {
                this["USB"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Counter
        {
            get
            {
                return ((int)(this["Counter"]));
            }
            set
            {
                this["Counter"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogfileEnabled
        {
            get
            {
                return ((bool)(this["LogfileEnabled"]));
            }
            set
            {
                this["LogfileEnabled"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("48")]
        public int MaxTelegrams
        {
            get
            {
                return ((int)(this["MaxTelegrams"]));
            }
            set
            {
                this["MaxTelegrams"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int OptoBaudrate
        {
            get
            {
                return ((int)(this["OptoBaudrate"]));
            }
            set
            {
                this["OptoBaudrate"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OptoFlags
        {
            get
            {
                return ((int)(this["OptoFlags"]));
            }
            set
            {
                this["OptoFlags"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TimerPeriod
        {
            get
            {
                return ((int)(this["TimerPeriod"]));
            }
            set
            {
                this["TimerPeriod"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSelectedComPort
        {
            get
            {
                return ((string)(this["LastSelectedComPort"]));
            }
            set
            {
                this["LastSelectedComPort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StartSMLfunctionAtOnce
        {
            get
            {
                return ((bool)(this["StartSMLfunctionAtOnce"]));
            }
            set
            {
                this["StartSMLfunctionAtOnce"] = value;
            }
        }
    }
}
