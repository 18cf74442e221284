/*
 * Declares value types whose fields follow their native imaging counterparts in order and type, so
 * interop calls can marshal them directly; reordering or retyping any field would shift every
 * field after it.
 */
using System;
using System.Drawing.Imaging;
using System.Security;
using System.Security.Permissions;

namespace BattConfig
{
	#region Imaging Structures

public struct BitmapData
{
	public uint Width;
	public uint Height;
	public int Stride;
	public PixelFormatID PixelFormat;
	public IntPtr Scan0;
	public IntPtr Reserved;
} ;

/// <summary>
/// Image information filled in by IImage.GetImageInfo; fields in native order.
/// </summary>
public struct ImageInfo
{
	public Guid RawDataFormat;
	public PixelFormatID PixelFormat;
	public uint Width;
	public uint Height;
	public uint TileWidth;
	public uint TileHeight;
	public double Xdpi;
	public double Ydpi;
	public uint Flags;
} ;

	#endregion
}
