// Stand-in for DevExpress WinForms (not served by any registry here): appearances, options and enums
// of DevExpress.Utils, DevExpress.Skins, DevExpress.LookAndFeel and DevExpress.Data that PublicLib calls.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum DefaultBoolean { True, False, Default }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class OptionsLayoutBase
    {
        public static readonly OptionsLayoutBase FullLayout = new OptionsLayoutBase();
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class AppearanceObject
    {
        public static Font DefaultFont { get; set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceDefault
    {
        public static AppearanceDefault Control { get; } = new AppearanceDefault();
        public static AppearanceDefault Window { get; } = new AppearanceDefault();
        public static AppearanceDefault Empty { get; } = new AppearanceDefault();
        public Font Font { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public UserLookAndFeel ActiveLookAndFeel { get { return this; } }
    }
}

namespace DevExpress.Skins
{
    public class SkinColors
    {
        // a skin colour by name: here the system colour of that name
        public System.Drawing.Color GetColor(string name)
        {
            // This stub returns the system colour of that name, whereas DevExpress reads the
            // colour from the current skin. A name that is not a known colour gives an unknown
            // Color.
            return System.Drawing.Color.FromName(name);
        }
    }

    public class Skin
    {
        public SkinColors Colors { get; } = new SkinColors();
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            // This stub ignores lookAndFeel and returns a new, empty Skin on every call, unlike
            // DevExpress, which returns the skin that the look-and-feel uses.
            return new Skin();
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}
