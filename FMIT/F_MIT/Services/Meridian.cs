/*
 * Holds an angle as degrees, minutes and seconds, plus a direction string.
 */
using FMIT;

namespace F_MIT.Services
{
  public class Meridian
  {

    #region "Auto-Implemented Properties"

    public float Degrees { get; set; }

    public float Minutes { get; set; }

    public float Seconds { get; set; }

    public string Direction { get; set; }

    #endregion

  }

}
