/*
 * Checks PublicLib's file MD5 helper and the static user-info and language lookups of ConstClass
 * and LangClass. These tests and GridMenuTests write static fields such as ConstClass._LOCALE_MODE
 * and _ADMIN_YN, so the assembly attribute below runs every test class one after another and they
 * never change that shared state at the same time.
 */
using System;
using System.Data;
using System.IO;
using PublicLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PublicLib.Tests
{
    public class CoreTests
    {
        [Fact]
        public void MD5CalcFile_GivesTheFilesLowerCaseHexDigest()
        {
            string path = Path.GetTempFileName();
            // WriteAllText writes UTF-8 without a byte order mark, so the file holds exactly the
            // sentence's ASCII bytes; a mark would change the digest.
            File.WriteAllText(path, "The quick brown fox jumps over the lazy dog");
            Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", new FileHashCalc().MD5CalcFile(path));
            File.Delete(path);
        }

        [Fact]
        public void UserInfo_AddsReplacesAndMissesKeys()
        {
            ConstClass._ADD_USER_INFO("DEPT", "SALES");
            // The second add under the same key must replace the value, neither throwing nor
            // keeping the first one.
            ConstClass._ADD_USER_INFO("DEPT", "ERP");
            Assert.Equal("ERP", ConstClass._GET_USER_INFO("DEPT"));
            Assert.Null(ConstClass._GET_USER_INFO("NO_SUCH_KEY"));
        }

        /// <summary>
        /// Builds the table shape LangClass._VIEW is given: screen file and class, text id, then
        /// one text column per language. It holds one screen row, COMMON rows that a screen falls
        /// back on, and a row whose file name holds an apostrophe.
        /// </summary>
        internal static DataView LanguageView()
        {
            DataTable table = new DataTable();
            foreach (string name in new[] { "MENU_FILE", "MENU_CLASS", "LANG_ID", "LANG_KOR", "LANG_VN", "LANG_IND", "LANG_CN", "LANG_ENG" })
                table.Columns.Add(name);
            table.Rows.Add("H1Sample", "SampleForm", "TITLE", "샘플", "Mau", "Contoh", "样品", "Sample");
            table.Rows.Add("COMMON", "COMMON", "SAVE", "저장", "Luu", "Simpan", "保存", "Save");
            table.Rows.Add("COMMON", "COMMON", "COMMON_BAR_ITEM_GROUP_PANEL", "그룹창 보이기", "Nhom", "Grup", "分组", "Show group panel");
            table.Rows.Add("COMMON", "COMMON", "COMMON_BAR_ITEM_SPLIT", "화면분리", "Chia", "Pisah", "拆分", "Split");
            table.Rows.Add("COMMON", "COMMON", "AVERAGE", "평균", "TB", "Rata", "平均", "Average");
            table.Rows.Add("PublicLib.Tests", "LocaleForm", "LocaleForm", "지역 화면", "Man hinh", "Layar", "屏幕", "Locale screen");
            table.Rows.Add("O'Neil", "Quote", "TITLE", "따옴표", "", "", "", "Quote");
            return new DataView(table);
        }

        [Fact]
        public void GetString_FindsScreenAndCommonRowsInEachLocale()
        {
            ConstClass._LOCALE_MODE = true;
            LangClass._VIEW = LanguageView();
            // The locale picks the column: ko-KR gives LANG_KOR, vi-VN LANG_VN, id-ID LANG_IND and
            // zh-CN LANG_CN; en-US gives LANG_ENG below.
            Assert.Equal("샘플", LangClass.GetString("ko-KR", "H1Sample", "SampleForm", "TITLE", "-"));
            Assert.Equal("Mau", LangClass.GetString("vi-VN", "H1Sample", "SampleForm", "TITLE", "-"));
            Assert.Equal("Contoh", LangClass.GetString("id-ID", "H1Sample", "SampleForm", "TITLE", "-"));
            Assert.Equal("样品", LangClass.GetString("zh-CN", "H1Sample", "SampleForm", "TITLE", "-"));
            // SampleForm has no SAVE row, so this text must come from the COMMON row.
            Assert.Equal("Save", LangClass.GetString("en-US", "H1Sample", "SampleForm", "SAVE", "-"));
            // A file name holding an apostrophe must still be found.
            Assert.Equal("Quote", LangClass.GetString("en-US", "O'Neil", "Quote", "TITLE", "-"));
            // An id found in neither the screen nor COMMON gives the default passed last.
            Assert.Equal("-", LangClass.GetString("en-US", "H1Sample", "SampleForm", "NO_SUCH_ID", "-"));
            // A locale without a column gives the default even though the row exists.
            Assert.Equal("-", LangClass.GetString("fr-FR", "H1Sample", "SampleForm", "TITLE", "-"));
            Assert.Equal("-", LangClass.GetString("Other", "Form", "TITLE", "-"));
            ConstClass._LOCALE_MODE = false;
            // With locale mode off, even an existing row gives the default, so the mode gates
            // every lookup.
            Assert.Equal("-", LangClass.GetString("en-US", "H1Sample", "SampleForm", "TITLE", "-"));
        }
    }
}
