/*
 * Holds one merge column as its position in the imported table and its caption, and builds the two
 * text forms the wizard writes into the label RTF.
 */
using System;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// 差し込み列データ クラスです
	/// </summary>
    [Serializable()]
    public class ImportColumnData
	{
        #region フィールド *******************************************

        /// <summary>
        /// フィールド -- 列番号
        /// </summary>
        private int _ordinal;

        /// <summary>
        /// フィールド -- 列名
        /// </summary>
        private string _caption = string.Empty;

        #endregion ***************************************************

        #region プロパティ *******************************************

        /// <summary>
        /// プロパティ -- 列番号
        /// </summary>
        public int Ordinal
        {
            // The wizard sets this from DataColumn.Ordinal and passes it to the column list's
            // Contains and GetValue.
            get { return this._ordinal; }
            set { this._ordinal = value; }
        }

        /// <summary>
        /// プロパティ -- 列名
        /// </summary>
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; }
        }

        /// <summary>
        /// 差込み列文字列。
        /// </summary>
        public string FieldString
        {
            // This is the merge field placed in the label text. Caption Name gives <<Name>>, and
            // an empty or null caption gives <<>>.
            get { return string.Format("<<{0}>>"
                                        ,this._caption); }
        }

        /// <summary>
        /// 差込み列文字列(差込パー用置き換え前)。
        /// </summary>
        public string FieldStringBefore
        {
            // This temporary marker also carries the ordinal, so two columns with the same caption
            // stay apart. Caption Name at ordinal 3 gives <<''Name''[[3]]>>.
            get { return string.Format("<<''{0}''[[{1}]]>>"
                                        ,this._caption
                                        ,this._ordinal); }
        }

        #endregion ***************************************************

        #region コンストラクタ、デストラクタ *************************

        /// <summary>
        /// 差し込み列データ クラスです
        /// </summary>
        public ImportColumnData()
		{}
		
        /// <summary>
        /// 差し込み列データ クラスです
        /// </summary>
		public ImportColumnData(
			int ordinal
			,string caption)
		{
			this._ordinal = ordinal;
			this._caption = caption;
        }

        #endregion ***************************************************

        #region メソッド *********************************************

        /// <summary>
        /// ディープコピー。
        /// </summary>
        public ImportColumnData Copy()
        {
            // The copy shares the immutable caption string, so later property changes on either
            // object leave the other unchanged.
            return new ImportColumnData(this._ordinal, this._caption);
        }

        #endregion ***************************************************
    }
}
