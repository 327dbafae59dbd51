/*
 * A typed list of SheetData built on CollectionBase, with a second indexer that reaches a single
 * label on a given sheet.
 */
using System;
using System.Collections;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// Sheetコレクションクラスです。
	/// </summary>
    [Serializable()]
    public class SheetDataCollecion : CollectionBase
	{
        #region プロパティ *******************************************

        /// <summary>
        /// 引数のindex番目のSheetDataを返す
        /// </summary>
        /// <param name="index">index番号</param>
        /// <returns>SheetData</returns>
        public SheetData this[int index]
        {
            get
            {
                // The cast expects a SheetData entry, which is the only type the typed Add and
                // Insert accept.
                return (SheetData)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// 引数のsheetIndex行labelIndex列目のLabelDataを返す
        /// </summary>
        /// <param name="sheetIndex">SheetDataのindex番号</param>
        /// <param name="labelIndex">LabelDataのindex番号</param>
        /// <returns>LabelData</returns>
        public LabelData this[int sheetIndex, int labelIndex]
        {
            get
            {
                // The sheet is resolved first and then its LabelDatas is indexed, so either index
                // being out of range throws. For example, (1, 4) is the fifth label of the second
                // sheet.
                return this[sheetIndex].LabelDatas[labelIndex];
            }
            set
            {
                this[sheetIndex].LabelDatas[labelIndex] = value;
            }
        }

        #endregion ***************************************************

        #region メソッド *********************************************

        /// <summary>
        /// SheetDataコレクションに一つのSheetDataを追加。
        /// </summary>
        /// <param name="value">SheetDataインスタンス</param>
        public void Add(SheetData value)
        {
            // CollectionBase rejects null with ArgumentNullException, but the same sheet may be
            // added more than once.
            List.Add(value);
        }

        /// <summary>
        /// SheetDataコレクションに一つのSheetDataを指定したインデックス場所に挿入。
        /// </summary>
        /// <param name="index">インデックス場所</param>
        /// <param name="value">SheetDataインスタンス</param>
        public void Insert(int index, SheetData value)
        {
            // An index equal to Count appends, and any index beyond Count throws
            // ArgumentOutOfRangeException.
            List.Insert(index, value);
        }

        /// <summary>
        /// SheetDataコレクションから一つのSheetDataを削除。
        /// </summary>
        /// <param name="value">SheetDataインスタンス</param>
        public void Remove(SheetData value)
        {
            // Only the first equal entry is removed, and CollectionBase throws ArgumentException
            // when the value is not in the list.
            List.Remove(value);
        }

        #endregion ***************************************************
    }
}
