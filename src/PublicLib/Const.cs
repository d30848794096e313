/*
 * Holds process-wide mutable state that the rest of the program shares as static fields. This
 * covers the registry path, debug and locale flags, server and path strings, the signed-in user
 * and company, host identity, and loose object slots. Most fields start empty, false or null, so
 * other code must assign them before they are read. The two user-info methods both create the
 * backing table on first use, so either one may be called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Collections;

namespace PublicLib
{
    public static class ConstClass
    {
		//##########################################################################################
		public const String _REGISTRY_PATH = @"Software\H1";
        public static bool _DEBUG_MODE = false;
        public static bool _LOCALE_MODE = false;
        public static MainClass _MAIN;
        public static RegistryKey _REG = null;
        public static FileHashCalc _MD5 = null;
		public static DataTable _DATA;

		public static String _LOCALE = "";
		/// <summary>
		/// These locale flags are separate booleans, and nothing here keeps more than one of them
		/// from being true at once.
		/// </summary>
		public static bool _IS_KOR = false;
		public static bool _IS_VN = false;
		public static bool _IS_IND = false;
		public static bool _IS_CN = false;
		public static bool _IS_ENG = false;

		public static bool _IS_CLOSING = false;

		public static String _REMOTE_URL = "";
		public static String _RUN_PATH = "";
		public static String _MODULE_PATH = "";
        /// <summary>
        /// Evaluated once at type initialization; Path.GetTempPath returns a path ending in a
        /// directory separator.
        /// </summary>
        public static String _TEMP_PATH = Path.GetTempPath();
		public static String _TEMP_FILE_HEADER = "";

		public static String _SMS_ID = "";
		public static String _SMS_KEY = "";
		public static String _SMS_FROM = "";
		public static String _DEFAULT_URL = "";
		public static String _FILE_URL = "";
		/// <summary>
		/// Application.StartupPath has no trailing backslash, so one is appended here to let file
		/// names be concatenated directly.
		/// </summary>
		public static String _PATH = Application.StartupPath + "\\";
		public static String _HTTP = "HTTP://";
		public static String _UPLOAD_ASP = "";
		public static String _DEPLOY_URL = "";
		public static String _SERVICE_URL = "";
		public static String _UPDATE_SERVICE = "";

		public static String _USER = "";
		public static String _COMMON_MSG_1 = "";
		public static String _COMP_CD = "";
		public static String _COMP_NM = "";
		public static String _USR_COMP_CD = "";
		public static String _USR_ID = "";
		public static String _USR_NM = "";
		public static String _USR_IMAGE_FILE = "";
		public static String _USR_EMAIL = "";
		public static bool _ADMIN_YN = false;
		public static bool _USER_PROD_YN = false;

		//##########################################################################################
		public static String _PC_NM = "";
		public static String _IP = "";
        public static String _MAC = "";

        /// <summary>
        /// Stores untyped values, so callers cast the results of _GET_USER_INFO.
        /// </summary>
        public static Hashtable _USER_INFO;

        //************************************************************************************************
        public static void _ADD_USER_INFO(String key, Object value)
        {
            if(_USER_INFO == null) _USER_INFO = new Hashtable();
            // Hashtable.Add throws on an existing key, so removing first turns Add into an
            // overwrite; a null key throws ArgumentNullException.
            if (_USER_INFO.ContainsKey(key)) _USER_INFO.Remove(key);
            _USER_INFO.Add(key, value);
        }

        //************************************************************************************************
        public static Object _GET_USER_INFO(String key)
        {
            if(_USER_INFO == null) _USER_INFO = new Hashtable();
            // Returns null both for a missing key and for a key stored with a null value, so
            // callers cannot tell the two apart.
            if (_USER_INFO.ContainsKey(key)) return _USER_INFO[key];
            else return null;
        }

        //##########################################################################################
        public static Object _OBJECT1 = null;
        public static Object _OBJECT2 = null;
        public static Object _OBJECT3 = null;
        public static Object _OBJECT4 = null;
        public static Object _OBJECT5 = null;
        public static Object _OBJECT6 = null;
        public static Object _OBJECT7 = null;
        public static Object _OBJECT8 = null;
        public static Object _OBJECT9 = null;

        /// <summary>
        /// Never initialized here, so it stays null until other code assigns a list.
        /// </summary>
        public static List<String> _DEBUG_LIST;
    }
}
