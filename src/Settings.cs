namespace CaltaLor.ZenmeRel.PattoLabel
{
    /// <summary>
    /// システム設定の概要の説明です。
    /// </summary>
    public class Settings
	{
		/// <summary>
		/// 設定を保存します。
		/// </summary>
		public static void Save()
		{
		}

		/// <summary>
		/// 公開 Web サイトを表します。
		/// </summary>
		public static string WebSite	= System.Configuration.ConfigurationManager.AppSettings["WebSite"];

		/// <summary>
		/// ヘルプ ファイルを表します。
		/// </summary>
		public static string HelpFile	= System.Configuration.ConfigurationManager.AppSettings["HelpFile"];

	}
}
