/*
 * Declares the COM interfaces and enumerations through which BCPicker turns a PNG held in memory
 * into a drawable image. IImagingFactory.CreateImageFromBuffer turns the bytes into an IImage, and
 * IImage.Draw renders that image onto a device context. Both interfaces derive only from IUnknown,
 * so each method is bound to a vtable slot by its position in the declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;
using System.Security.Permissions;

namespace BattConfig
{
  #region Imaging Interfaces

  /// <summary>
  /// Methods must stay in this order; inserting, removing or reordering one shifts every later slot
  /// and calls the wrong native method.
  /// </summary>
  [Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"),
  ComImport(),
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
  ComVisible(true)]
  public interface IImage
  {
    uint GetPhysicalDimension(
      out System.Drawing.Size size);

    uint GetImageInfo(
      out ImageInfo info);

    uint SetImageFlags(
      uint flags);

    uint Draw(
      IntPtr hdc, 
      ref System.Drawing.Rectangle dstRect, 
      IntPtr srcRect);

    /// <summary>
    /// Declared without parameters only to take up its slot, so that GetThumbnail lands in the
    /// right position.
    /// </summary>
    uint PushIntoSink();

    uint GetThumbnail(
      uint thumbWidth,
      uint thumbHeight,
      out IImage thumbImage);
  }

  /// <summary>
  /// The imaging factory; methods in native vtable order up to the one that is called.
  /// </summary>
  [Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"),
  ComImport(),
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IImagingFactory
  {
    /// <summary>
    /// This and CreateImageFromFile likewise just fill the first two slots ahead of
    /// CreateImageFromBuffer.
    /// </summary>
    uint CreateImageFromStream();

    uint CreateImageFromFile();

    /// <summary>
    /// size is the number of bytes to read from buffer; disposalFlag tells the factory which
    /// routine, if any, frees the buffer once the image no longer needs it.
    /// </summary>
    uint CreateImageFromBuffer(
      byte[] buffer,
      uint size,
      BufferDisposalFlag disposalFlag,
      out IImage image);
  }

  #endregion

	#region Imaging Enumerations

	public enum BufferDisposalFlag : int
	{
		BufferDisposalFlagNone        = 0,
		BufferDisposalFlagGlobalFree  = 1,
		BufferDisposalFlagCoTaskMemFree = 2,
		BufferDisposalFlagUnmapView   = 3
	} ;
 
	public enum InterpolationHint : int
	{
		InterpolationHintDefault				 = 0,
		InterpolationHintNearestNeighbor = 1,
		InterpolationHintBilinear   		 = 2,
		InterpolationHintAveraging  		 = 3,
		InterpolationHintBicubic    		 = 4
	} ;

	/// <summary>
	/// The low byte is a format index, the second byte the bits per pixel, and the upper bits are
	/// flags; PixelFormat32bppRGB is 9 | 0x2000 | 0x20000 = 0x22009.
	/// </summary>
	public enum PixelFormatID : int
	{
		PixelFormatIndexed     = 0x00010000, // Indexes into a palette
		PixelFormatGDI         = 0x00020000, // Is a GDI-supported format
		PixelFormatAlpha       = 0x00040000, // Has an alpha component
		PixelFormatPAlpha      = 0x00080000, // Pre-multiplied alpha
		PixelFormatExtended    = 0x00100000, // Extended color 16 bits/channel
		PixelFormatCanonical   = 0x00200000,

		PixelFormatUndefined   = 0,
		PixelFormatDontCare    = 0,

		PixelFormat1bppIndexed     = ( 1 | ( 1 << 8) | PixelFormatIndexed | PixelFormatGDI ),
		PixelFormat4bppIndexed     = ( 2 | ( 4 << 8) | PixelFormatIndexed | PixelFormatGDI ),
		PixelFormat8bppIndexed     = ( 3 | ( 8 << 8) | PixelFormatIndexed | PixelFormatGDI ),
		PixelFormat16bppRGB555     = ( 5 | (16 << 8) | PixelFormatGDI ),
		PixelFormat16bppRGB565     = ( 6 | (16 << 8) | PixelFormatGDI ),
		PixelFormat16bppARGB1555   = ( 7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI ),
		PixelFormat24bppRGB        = ( 8 | (24 << 8) | PixelFormatGDI ),
		PixelFormat32bppRGB        = ( 9 | (32 << 8) | PixelFormatGDI ),
		PixelFormat32bppARGB       = (10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical ),
		PixelFormat32bppPARGB      = (11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI ),
		PixelFormat48bppRGB        = (12 | (48 << 8) | PixelFormatExtended ),
		PixelFormat64bppARGB       = (13 | (64 << 8) | PixelFormatAlpha  | PixelFormatCanonical | PixelFormatExtended ),
		PixelFormat64bppPARGB      = (14 | (64 << 8) | PixelFormatAlpha  | PixelFormatPAlpha | PixelFormatExtended ),

		PixelFormatMax         = 15,
	} ;

	#endregion
}
