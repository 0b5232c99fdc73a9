/*
 * Gives the application one shared, per-user store of typed settings: ruler window location,
 * display toggles, opacity, three colors and two strings, each kept under its own name. Every
 * property reads and writes the base class's settings indexer under that same name and casts the
 * stored object to the declared type. Code that reads the settings should go through the static
 * Default instance so it sees the same values, and a value written through a setter stays in
 * memory until the base class's Save method is called.
 */
using System.Drawing;

namespace Ruler.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// An instance with no work of its own: the base class finds the settings by reflecting
        /// over the attributed properties below.
        /// </summary>
        public Settings()
        {
        }

        /// <summary>
        /// Synchronized wraps the new instance so that its indexer can be used from several
        /// threads, and keeping it static makes it the single copy behind Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same shared instance every time, so a value set through Default is the one
        /// every later read through Default sees.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The default string "20, 20" is turned into a Point by its type converter, giving X = 20
        /// and Y = 20 when no stored value exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("20, 20")]
        public Point Location
        {
            get
            {
                // The key must match the property name exactly, and the cast unboxes, so the
                // stored object must really be a Point.
                return (Point)this["Location"];
            }
            set
            {
                this["Location"] = value;
            }
        }
        /// <summary>
        /// User scope means each user can change and save this value, while the attribute supplies
        /// "True" as the starting value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowIcon
        {
            get
            {
                return (bool)this["ShowIcon"];
            }
            set
            {
                this["ShowIcon"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowMarker
        {
            get
            {
                return (bool)this["ShowMarker"];
            }
            set
            {
                this["ShowMarker"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowTooltip
        {
            get
            {
                return (bool)this["ShowTooltip"];
            }
            set
            {
                this["ShowTooltip"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AlwaysOnTop
        {
            get
            {
                return (bool)this["AlwaysOnTop"];
            }
            set
            {
                this["AlwaysOnTop"] = value;
            }
        }
        /// <summary>
        /// The default "100" becomes the double 100.0, and the property itself places no bound on
        /// what a setter may store.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double Opacity
        {
            get
            {
                return (double)this["Opacity"];
            }
            set
            {
                this["Opacity"] = value;
            }
        }
        /// <summary>
        /// Unlike Forecolor and Panelcolor, this color declares no default value attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public Color Backcolor
        {
            get
            {
                return (Color)this["Backcolor"];
            }
            set
            {
                this["Backcolor"] = value;
            }
        }
        /// <summary>
        /// The default "Black" is a color name that the Color type converter turns into the named
        /// color.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public Color Forecolor
        {
            get
            {
                return (Color)this["Forecolor"];
            }
            set
            {
                this["Forecolor"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WhiteSmoke")]
        public Color Panelcolor
        {
            get
            {
                return (Color)this["Panelcolor"];
            }
            set
            {
                this["Panelcolor"] = value;
            }
        }
        /// <summary>
        /// Despite its name, this setting holds only a true or false flag, starting at false, and
        /// no image.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BackgroundImage
        {
            get
            {
                return (bool)this["BackgroundImage"];
            }
            set
            {
                this["BackgroundImage"] = value;
            }
        }
        /// <summary>
        /// Stored as a plain string under the key "User", one copy per user.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User
        {
            get
            {
                return (string)this["User"];
            }
            set
            {
                this["User"] = value;
            }
        }
        /// <summary>
        /// Read and written through the same string indexer as User, under the key "Key".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Key
        {
            get
            {
                return (string)this["Key"];
            }
            set
            {
                this["Key"] = value;
            }
        }
    }
}
