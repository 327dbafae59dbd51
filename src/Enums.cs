namespace CaltaLor.ZenmeRel.PattoLabel
{
    /// <summary>
    /// メニュー画面のユーザーフロー表示モード
    /// </summary>
    public enum MenuFlowModeStyle
    {
        /// <summary>新規(インポート機能付き)</summary>
        ImportNew,
        /// <summary>新規</summary>
        New,
        /// <summary>開く</summary>
        Open,
        /// <summary>インポート</summary>
        Import
    }

    /// <summary>
    /// ラベルの形を定義する列挙型
    /// </summary>
    public enum LabelShape
    {
        /// <summary>正方形</summary>
        Square,
        /// <summary>円形</summary>
        Circle
    }

    /// <summary>
    /// 商品名或いはカタログの行を選択してバーコードを発行を
    /// 追加する方法を定義する列挙型
    /// </summary>
    public enum AddSelectStyle
    {
        /// <summary>そのままコピー</summary>
        Copy,
        /// <summary>空</summary>
        New
    }

}
