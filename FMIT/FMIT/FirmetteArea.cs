/*
 * Sizes a rectangular image region from a paper size and centres it in an image. The constructor
 * sets letter-size dimensions, so ComputeDefaultBounds works before any UpdateDimensions call.
 */
using System.Windows.Forms;

namespace FMIT
{
  class FirmetteArea : ImageBlock
  {

    #region "Methods"

    public FirmetteArea(float hres, float vres) : base(hres, vres)
    {
      this.UpdateDimensions(PaperSize.EightAndAHalfByEleven);
    }

    public override void UpdateDimensions(PaperSize paperSize)
    {
      // Any paper size not listed here leaves Dimensions unchanged.
      switch (paperSize)
      {
        case PaperSize.EightAndAHalfByEleven:
          Dimensions = new System.Drawing.SizeF(6.5f, 7.75f);
          break;
        case PaperSize.EightAndAHalfByFourteen:
          Dimensions = new System.Drawing.SizeF(9.5f, 7.5f);
          break;
        case PaperSize.ElevenBySeventeen:
          Dimensions = new System.Drawing.SizeF(12.5f, 10f);
          break;
      }
    }

    public override void ComputeDefaultBounds(int imageWidth, int imageHeight, int offset, ColorDepth colorDepth)
    {
       // Size is Dimensions times resolution, truncated to int. For example, 6.5 at hres 300 gives
       // 1950 pixels, centred in a 2550-wide image at x = 300.
       Bounds = new System.Drawing.Rectangle((imageWidth - (int)(Dimensions.Width * _hres)) / 2, (imageHeight - (int)(Dimensions.Height * _vres)) / 2, (int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres));
    }

    #endregion

  }

}
