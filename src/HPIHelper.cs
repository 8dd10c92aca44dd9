using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace HPIConverter
{
	/// <summary>
	/// Reads Hemera Photo Objects (.hpi) files: a 32-byte header, a JPEG picture and a greyscale PNG mask.
	/// </summary>
	public class HPIHelper
	{
		private static readonly byte[] hpiSignature = { 0x89, 0x48, 0x50, 0x49, 0x0D, 0x0A, 0x1A, 0x0A };
		private static readonly byte[] pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		private const int headerSize = 32;

		private string m_fileName;
		private byte[] m_jpegBytes;
		private byte[] m_maskBytes;
		private Bitmap m_image;

		/// <summary>
		/// Loads an .hpi file; on failure what was loaded before is kept.
		/// </summary>
		/// <param name="fileName">path of the .hpi file</param>
		/// <returns>true when the file is an .hpi whose picture and mask decode</returns>
		public bool LoadFile(string fileName)
		{
			try
			{
				byte[] data = File.ReadAllBytes(fileName);
				if (IndexOf(data, hpiSignature, 0) != 0)
				{
					return false;
				}
				int maskStart = IndexOf(data, pngSignature, headerSize);
				if (maskStart < 0)
				{
					return false;
				}
				byte[] jpegBytes = new byte[maskStart - headerSize];
				byte[] maskBytes = new byte[data.Length - maskStart];
				Array.Copy(data, headerSize, jpegBytes, 0, jpegBytes.Length);
				Array.Copy(data, maskStart, maskBytes, 0, maskBytes.Length);
				m_image = Combine(jpegBytes, maskBytes);
				m_jpegBytes = jpegBytes;
				m_maskBytes = maskBytes;
				m_fileName = fileName;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The picture with the mask as its alpha channel; null while nothing is loaded.
		/// </summary>
		public Image GetImage()
		{
			return m_image;
		}

		/// <summary>
		/// The loaded file's name without its folder and extension.
		/// </summary>
		public string GetFileName()
		{
			return Path.GetFileNameWithoutExtension(m_fileName);
		}

		/// <summary>
		/// The embedded JPEG picture as stored.
		/// </summary>
		public byte[] GetJpegBytes()
		{
			return m_jpegBytes;
		}

		/// <summary>
		/// The picture with the mask as transparency, encoded as PNG.
		/// </summary>
		public byte[] GetPngBytes()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				m_image.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The embedded PNG mask as stored.
		/// </summary>
		public byte[] GetMaskBytes()
		{
			return m_maskBytes;
		}

		/// <summary>
		/// Decodes the picture and the mask, and sets the mask's grey levels as the picture's alpha.
		/// </summary>
		private static Bitmap Combine(byte[] jpegBytes, byte[] maskBytes)
		{
			using (Image picture = Image.FromStream(new MemoryStream(jpegBytes)))
			using (Image maskImage = Image.FromStream(new MemoryStream(maskBytes)))
			using (Bitmap mask = new Bitmap(maskImage))
			{
				if (mask.Size != picture.Size)
				{
					throw new InvalidDataException("The mask is not the picture's size.");
				}
				Bitmap image = new Bitmap(picture);
				Rectangle rect = new Rectangle(Point.Empty, image.Size);
				BitmapData imageData = image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				BitmapData maskData = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				byte[] pixels = new byte[imageData.Stride * rect.Height];
				byte[] maskPixels = new byte[maskData.Stride * rect.Height];
				Marshal.Copy(imageData.Scan0, pixels, 0, pixels.Length);
				Marshal.Copy(maskData.Scan0, maskPixels, 0, maskPixels.Length);
				// Bytes are B, G, R, A: the mask's blue level becomes the picture's alpha.
				for (int i = 3; i < pixels.Length; i += 4)
				{
					pixels[i] = maskPixels[i - 3];
				}
				Marshal.Copy(pixels, 0, imageData.Scan0, pixels.Length);
				image.UnlockBits(imageData);
				mask.UnlockBits(maskData);
				return image;
			}
		}

		/// <summary>
		/// The index of the first occurrence of pattern in data from start on, or -1.
		/// </summary>
		private static int IndexOf(byte[] data, byte[] pattern, int start)
		{
			for (int i = start; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
				{
					j++;
				}
				if (j == pattern.Length)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
