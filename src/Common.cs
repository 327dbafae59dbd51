/*
 * Holds application-wide paths, file extensions and a cached list of installed font names. The
 * template directory lives under the per-user application data folder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class Common
	{
		public static readonly string ApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
		/// <summary>
		/// Not readonly because the main form points it at ApplicationDataDirectory when creating
		/// this folder fails.
		/// </summary>
		public static string TemplateDirectory = Path.Combine(ApplicationDataDirectory, "Template");
		public const string FileExtensionTemplate = ".plt";
		public const string FileExtensionPattoLabelData = ".pld";
		public const string FileExtensionExcel = ".xls";
		public const string FileExtensionExcelNew = ".xlsx";
		public const string FileExtensionCsv = ".csv";

		/// <summary>
		/// Filled on the first EnumFontName call and reused afterwards, so fonts installed while
		/// the program runs do not appear.
		/// </summary>
		private static System.Collections.ArrayList _fontName = null;

		public static string[] EnumFontName()
		{
			if(_fontName == null)
			{
				// フォント一覧取得・・・・インストールされているフォントの一覧を返す。
				_fontName = new System.Collections.ArrayList();

				System.Collections.ArrayList vertInstalledFonts = new System.Collections.ArrayList();
				System.Collections.ArrayList normalInstalledFonts = new System.Collections.ArrayList();
                
				System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();

				foreach(System.Drawing.FontFamily ff in fonts.Families)
				{
					// Only families that offer a regular style are listed.
					if(ff.IsStyleAvailable(FontStyle.Regular))
					{
						vertInstalledFonts.Add("@" + ff.Name); // 縦書用
						normalInstalledFonts.Add(ff.Name); // 縦書用以外
					}
				}

				// 縦書用以外を追加
				_fontName.AddRange(normalInstalledFonts);
			}

			// Each call returns a new array copied from the cache.
			return (string[])_fontName.ToArray(typeof(string));
		}
	}
}
