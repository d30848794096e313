/*
 * Looks up translated captions in the shared _VIEW rows and applies a locale to ConstClass, the
 * current thread, the DevExpress default fonts and a form. With ConstClass._LOCALE_MODE off, every
 * method returns at once or returns def. SetH1Language records the locale, then SetH1Locale
 * relabels the form through GetString, which needs _VIEW to be assigned beforehand.
 */
using System;
using System.Linq;
using System.Data;
using DevExpress.XtraEditors;

namespace PublicLib
{
    public static class LangClass
    {
        public static string _KOR = "ko-KR";
        public static string _VN = "vi-VN";
        public static string _IND = "id-ID";
        public static string _CN = "zh-CN";
        public static string _ENG = "en-US";

        /// <summary>
        /// Shared view of the language table; GetString overwrites its RowFilter on every call, so
        /// the filter left on it is the one from the last lookup.
        /// </summary>
        public static DataView _VIEW = null;

        /// <summary>
        /// 다국어 처리시
        /// </summary>
        /// <param name="form">서식명(namespace포함)</param>
        /// <param name="lang_id">language ID</param>
        /// <param name="def">기본값</param>
        public static string GetString(XtraForm form, string lang_id, string def = "")
        {
            if (!ConstClass._LOCALE_MODE)
                return def;

            string menu_file = form.GetType().Namespace;
            string menu_class = form.Name;

            return GetString(ConstClass._LOCALE, menu_file, menu_class, lang_id, def);
        }

        public static string GetString(string menu_file, string menu_class, string lang_id, string def = "")
        {
            if (!ConstClass._LOCALE_MODE)
                return def;

            return GetString(ConstClass._LOCALE, menu_file, menu_class, lang_id, def);
        }

        public static string GetString(string locale, string menu_file, string menu_class, string lang_id, string def = "")
        {
            if (!ConstClass._LOCALE_MODE)
                return def;

            // Rows tagged COMMON match any file or class, and when several rows match, only the
            // first row in the view's current order is read. Example: lang_id O'K is escaped to
            // 'O''K', so the quote stays inside the literal.
            _VIEW.RowFilter = "(MENU_FILE = '" + EscapeFilter(menu_file) + "' or MENU_FILE = 'COMMON') and (MENU_CLASS = '" + EscapeFilter(menu_class) + "' or MENU_CLASS = 'COMMON') and LANG_ID = '" + EscapeFilter(lang_id) + "'";

            if (_VIEW.Count <= 0)
                return def;

            // The cell is converted with an empty fallback rather than def; a locale outside these
            // five returns def.
            if (UtilClass.isEqual(locale, "ko-KR"))
                return UtilClass.toStr(_VIEW[0]["LANG_KOR"], "");

            else if (UtilClass.isEqual(locale, "vi-VN"))
                return UtilClass.toStr(_VIEW[0]["LANG_VN"], "");

            else if (UtilClass.isEqual(locale, "id-ID"))
                return UtilClass.toStr(_VIEW[0]["LANG_IND"], "");

            else if (UtilClass.isEqual(locale, "zh-CN"))
                return UtilClass.toStr(_VIEW[0]["LANG_CN"], "");

            else if (UtilClass.isEqual(locale, "en-US"))
                return UtilClass.toStr(_VIEW[0]["LANG_ENG"], "");

            else
                return def;
        }

        private static string EscapeFilter(string value)
        {
            // Doubles single quotes for the filter literal; null passes through and concatenates
            // as empty text.
            return value == null ? value : value.Replace("'", "''");
        }


        // SetH1Language
        public static void SetH1Language(string locale, XtraForm form)
        {
            if (!ConstClass._LOCALE_MODE)
                return;

            ConstClass._LOCALE = locale;

            ConstClass._IS_KOR = UtilClass.isEqual("ko-KR", locale);
            ConstClass._IS_VN = UtilClass.isEqual("vi-VN", locale);
            ConstClass._IS_IND = UtilClass.isEqual("id-ID", locale);
            ConstClass._IS_CN = UtilClass.isEqual("zh-CN", locale);
            ConstClass._IS_ENG = UtilClass.isEqual("en-US", locale);

            // An unknown culture name makes the CultureInfo constructor throw after ConstClass has
            // already been updated.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(locale);
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

            // Korean uses the font named here and every other locale uses Tahoma, all at size 9;
            // the fonts are set before the form is relabelled.
            DevExpress.XtraEditors.WindowsFormsSettings.DefaultFont = new System.Drawing.Font((ConstClass._IS_KOR ? "굴림체" : "Tahoma"), 9);
            DevExpress.Utils.AppearanceDefault.Control.Font = new System.Drawing.Font((ConstClass._IS_KOR ? "굴림체" : "Tahoma"), 9);
            DevExpress.Utils.AppearanceDefault.Window.Font = new System.Drawing.Font((ConstClass._IS_KOR ? "굴림체" : "Tahoma"), 9);
            DevExpress.Utils.AppearanceDefault.Empty.Font = new System.Drawing.Font((ConstClass._IS_KOR ? "굴림체" : "Tahoma"), 9);
            DevExpress.Utils.AppearanceObject.DefaultFont = new System.Drawing.Font((ConstClass._IS_KOR ? "굴림체" : "Tahoma"), 9);

            SetH1Locale(form);
        }

        // SetH1Locale
        public static void SetH1Locale(XtraForm form)
        {
            if (!ConstClass._LOCALE_MODE)
                return;

            string menu_file = form.GetType().Namespace;
            string menu_class = form.Name;

            // Only CommonForm instances are relabelled; other forms return after the locale check.
            CommonForm common = form as CommonForm;
            if (common == null)
                return;

            common.ChangeTitle();
            common.ChangeLocale();
            // Each item's Tag is its language ID and its current caption is the default, so an
            // item without a translation keeps its caption.
            foreach (DevExpress.XtraBars.BarItem item in common.m_BarManager.Items)
                item.Caption = GetString(menu_file, menu_class, UtilClass.toStr(item.Tag, ""), item.Caption);
        }


    }
}
