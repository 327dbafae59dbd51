/*
 * Static wrappers over the Win32 kernel32 profile functions for reading and writing named keys in
 * sections of an INI file. Reads fall back to the caller's default when the key is absent; writes
 * store every value as text, integers included.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class IniFile
	{
		[DllImport("kernel32.dll")]
		private static extern uint GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);
		[DllImport("kernel32.dll")]
		private static extern uint GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);
		[DllImport("kernel32.dll")] 
		private static extern uint WritePrivateProfileString(string lpApplicationName, string lpEntryName, string lpEntryString, string lpFileName);

		/// <summary>
		/// 初期化ファイルから文字列を取得する。
		/// </summary>
		/// <param name="sectionName">セクション名</param>
		/// <param name="keyName">キー名</param>
		/// <param name="defaultEntry">初期値</param>
		/// <param name="fileName">パス付きファイル名</param>
		public static string GetString(string sectionName, string keyName, string defaultEntry, string fileName)
		{
			// The capacity of 255 characters bounds the result; a longer stored value comes back
			// cut short to fit the buffer.
			System.Text.StringBuilder entryValue = new System.Text.StringBuilder(255);
			// The returned character count is ignored; the default is copied into the buffer when
			// the section or key is missing.
			IniFile.GetPrivateProfileString(sectionName, keyName, defaultEntry, entryValue, 255, fileName);
			return entryValue.ToString();
		}

		/// <summary>
		/// 初期化ファイルから数値を取得する。
		/// </summary>
		/// <param name="sectionName">セクション名</param>
		/// <param name="keyName">キー名</param>
		/// <param name="defaultEntry">初期値</param>
		/// <param name="fileName">パス付きファイル名</param>
		public static int GetInt(string sectionName, string keyName, int defaultEntry, string fileName)
		{
			// The API returns an unsigned value, which is cast to int here.
			return (int)IniFile.GetPrivateProfileInt(sectionName, keyName, defaultEntry, fileName);
		}

		/// <summary>
		/// 初期化ファイルに文字列を書き込む。
		/// </summary>
		/// <param name="sectionName">セクション名</param>
		/// <param name="keyName">キー名</param>
		/// <param name="entryValue">書き込む値</param>
		/// <param name="fileName">パス付きファイル名</param>
		public static void WriteString(string sectionName, string keyName, string entryValue, string fileName)
		{
			IniFile.WritePrivateProfileString(sectionName, keyName, entryValue, fileName);
		}

		/// <summary>
		/// 初期化ファイルに数値を書き込む。
		/// </summary>
		/// <param name="sectionName">セクション名</param>
		/// <param name="keyName">キー名</param>
		/// <param name="entryValue">書き込む値</param>
		/// <param name="fileName">パス付きファイル名</param>
		public static void WriteInt(string sectionName, string keyName, int entryValue, string fileName)
		{
			// Stores the decimal text form, so 42 becomes "42", which GetInt reads back as a
			// number.
			IniFile.WriteString(sectionName, keyName, entryValue.ToString(), fileName);
		}
	}
}
