/*
 * A Panel that paints itself, all inside WM_PAINT and into a back buffer, so its redraws do not
 * flicker.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region CustomPanel

  /// <summary>
  /// カスタム パネルです
  /// </summary>
  public class CustomPanel : System.Windows.Forms.Panel
  {
    #region コンストラクタ

    public CustomPanel()
    {
      this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
    }
    #endregion
  }
  #endregion
}
