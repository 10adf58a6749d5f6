using DTI.ImageMan;
using System.Drawing;

namespace FMIT
{
	// note: There are two coordinate systems.The graphics context measure in 72dpi and the
	// output image data is in device dpi.The floating point data (for X,Y,W,H) is in 
	// graphic context and the bitmap Rectangle is in image pixels. Image origin is LL.
	//
	// The Bounds are the same thing as the x,y,w,h rectangle of the AutoCAD program. 
	// This is a rectangle on the output media that an object will occupy after all transformations 
	// are done. The output object (image) may need to be resized, stretched or rotated in order to
	// fill the Bounds. 

	// graphics context coordinate system
	// ^y
	//	|
	//	|
	//	|
	//	|
	//	+--------> x
	
	// image coordinate system
	// ^
	// | y
	// |
	// |
	// |
	// +--------> x

	class ImageBlock
	{
		// bounds are the default requested rectangle on the output page.
		public Rectangle Bounds = new Rectangle(0,0,2,4);
		// field dimensions of the image
		public SizeF Dimensions = new SizeF(2,4);

		public ImageBlock(float hres, float vres)
		{
			_hres = hres;
			_vres = vres;

			// implicitly speicies page size
			UpdateDimensions(PaperSize.EightAndAHalfByEleven);
		}
		/// <summary>
		/// Resolution stays at the 600 dpi field defaults.
		/// </summary>
		public ImageBlock()
		{
			UpdateDimensions(PaperSize.EightAndAHalfByEleven);
		}
		/// <summary>
		/// Existing Bounds are not recomputed here.
		/// </summary>
		public void SetResolutions(float hres, float vres)
		{
			_hres = hres;
			_vres = vres;
		}
		public virtual void	UpdateDimensions(PaperSize paperSize){}
		public virtual void	UpdateDimensions(ColorDepth colorDepth){}
		public virtual void	UpdateDimensions(ColorDepth colorDepth, PaperSize paperSize){}
		/// <summary>
		/// Casts truncate, so 3.75 inches at 150 dpi gives 562 pixels.
		/// </summary>
		public Size GetPixelDimensions()
		{
			Size sz = new Size( (int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres));

			return sz;
		}

		public Size GetPixelDimensions(float hres, float vres)
		{
			Size sz = new Size( (int)(Dimensions.Width * hres), (int)(Dimensions.Height * vres));

			return sz;
		}

		public virtual void ComputeDefaultBounds( int imageWidth, int imageHeight, int offset, ColorDepth colorDepth )
		{
		}
		protected float _hres = 600;
		protected float _vres = 600;
		public ImImage Image = null;
	}
	class TitleBlock: ImageBlock
	{
		/// <summary>
		/// Only X and Y come from the arguments. The size stays 2 by 4 until ComputeDefaultBounds
		/// replaces Bounds.
		/// </summary>
		public TitleBlock(float x, float y, float hres, float vres):base(hres, vres)
		{
			// x,y account for ll corner placement
			Bounds = new Rectangle((int)x , (int)y, 2,4);
		}
		/// <summary>
		/// A depth not listed leaves Dimensions as it was.
		/// </summary>
		override public void UpdateDimensions(ColorDepth colorDepth)
		{
			switch( colorDepth )
			{
				case ColorDepth.BlackandWhite:
					Dimensions = new SizeF(3.75f, 8);
					break;
				case ColorDepth.Color:
					Dimensions = new SizeF(4.75f, 8.25f);
					break;
				case ColorDepth.FlatMap:
					Dimensions = new SizeF(1, 3.75f);
					break;
			}
		}

		/// <summary>
		/// Dimensions must already be set by UpdateDimensions(ColorDepth), or the 2 by 4 default is
		/// used. The right edge sits 100 pixels inside the image. At 600 dpi in Color the panel is
		/// 2850 by 4950 pixels, so a 10000-pixel-wide image puts X at 7050.
		/// </summary>
		override public void ComputeDefaultBounds( int imageWidth, int imageHeight, int offset, ColorDepth colorDepth )
		{
			switch( colorDepth )
			{
				case ColorDepth.Color:
					Bounds = new Rectangle(imageWidth - (int) (Dimensions.Width * _hres) - 100, imageHeight - ((int)(Dimensions.Height * _vres) + offset + 250),(int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres) );
					break;
				case ColorDepth.BlackandWhite:
					Bounds = new Rectangle(imageWidth - (int) (Dimensions.Width * _hres) - 100, imageHeight - ((int)(Dimensions.Height * _vres) + offset + 250),(int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres) );
					break;
				// FlatMap ignores offset and the 250-pixel margin, so the panel ends flush with
				// imageHeight.
				case ColorDepth.FlatMap:
					Bounds = new Rectangle(imageWidth - (int)(Dimensions.Width * _hres) - 100, imageHeight - (int)(Dimensions.Height * _vres),(int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres) );
					break;
				default:
					Bounds = new Rectangle(imageWidth - (int) (Dimensions.Width * _hres) - 100, imageHeight - ((int)(Dimensions.Height * _vres) + offset + 250),(int)(Dimensions.Width * _hres), (int)(Dimensions.Height * _vres) );
					break;
			}

		}
	}
}
