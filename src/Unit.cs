/*
 * Static conversions between screen pixels, millimetres and inches, plus a parser that reads
 * millimetre text or inch text ending in a double quote.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region Unit

  public class Unit
  {
    public static float PixelToMillimeter(float pix)
    {
      // 0.26 mm per pixel is 25.4 / 96 rounded, a 96 dpi screen; it is not the exact inverse of
      // MillimeterToPixel.
      return (pix * 0.26f);
    }

    public static float PixelToMillimeter(int pix)
    {
      return Unit.PixelToMillimeter((float)pix);
    }

    public static float MillimeterToPixel(float mm)
    {
      return (mm * 3.7795275590551181f);
    }
    
    /// <summary>
    /// ミリメートルをピクセルに変換する
    /// </summary>
    /// <param name="mm"></param>
    /// <param name="dpi"></param>
    /// <returns></returns>
    public static float MillimeterToPixel( float mm, float dpi )
    {
      // Pixels per millimetre is dpi / 25.4; 10 mm at 300 dpi gives about 118.1 px.
      return (mm * (dpi/25.4f/*1inch=25.4mm*/));
    }

    public static float InchToMillimeter(float inch)
    {
      return (inch * 25.4f);
    }

    public static float MillimeterToInch(float mm)
    {
      return (mm * 0.0393700f);
    }

    public static float ToMillimeter(string number)
    {
      float mm = 0.0f;
      try
      {
        // Inch text is read as digit runs: three give whole plus fraction, 1 1/2" → 1.5 in → 38.1
        // mm; two give a fraction; one gives a whole number. Other text parses as millimetres, and
        // a failure of any kind, null included, leaves 0.
        if(number.TrimEnd().EndsWith("\"") == true)
        {
          System.Text.RegularExpressions.Regex regexNum	    = new System.Text.RegularExpressions.Regex("[0-9]+");
          System.Text.RegularExpressions.MatchCollection mcNum  = regexNum.Matches( number );

          if( mcNum.Count >= 3 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) +  System.Convert.ToSingle( mcNum[1].Value ) / System.Convert.ToSingle( mcNum[2].Value ) );
          }
          else if( mcNum.Count >= 2 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) /  System.Convert.ToSingle( mcNum[1].Value ) );
          }
          else if( mcNum.Count >= 1 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) );
          }
        }
        else
        {
          mm = System.Convert.ToSingle( number );
        }
      }
      catch
      {
      }

      return mm;
    }
  }
  #endregion
}
