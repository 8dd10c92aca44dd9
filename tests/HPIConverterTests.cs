/*
 * Uses xUnit to check that the main window builds with its icon and that HPIHelper splits
 * sample.hpi and applies the mask as alpha. It also checks that a failed load keeps the earlier
 * one and that ConvertFiles writes three outputs per good file. Every test reads sample.hpi from
 * the working folder.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

// Windows Forms under Mono is not thread-safe: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HPIConverter.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void MainWindowIsCreatedWithItsResources()
		{
			using (MainForm form = new MainForm())
			{
				Assert.NotNull(form.Icon);
			}
		}
	}

	public class HPIHelperTests
	{
		// sample.hpi: the 32-byte header, its JPEG up to byte 1251, then its PNG mask.
		internal const int MaskStart = 1251;

		/// <summary>
		/// Returns the bytes of sample.hpi from start up to, but not including, end; for example,
		/// Part(32, 1251) is the 1219-byte JPEG.
		/// </summary>
		internal static byte[] Part(int start, int end)
		{
			byte[] data = File.ReadAllBytes("sample.hpi");
			byte[] part = new byte[end - start];
			Array.Copy(data, start, part, 0, part.Length);
			return part;
		}

		[Fact]
		public void LoadsTheSampleAndGivesItsParts()
		{
			HPIHelper helper = new HPIHelper();
			Assert.True(helper.LoadFile("sample.hpi"));
			Assert.Equal(Part(32, MaskStart), helper.GetJpegBytes());
			// The mask runs from its PNG signature to the file's end, the same span LoadFile
			// copies.
			Assert.Equal(Part(MaskStart, (int)new FileInfo("sample.hpi").Length), helper.GetMaskBytes());
			Assert.Equal("sample", helper.GetFileName());
			using (Bitmap png = new Bitmap(new MemoryStream(helper.GetPngBytes())))
			{
				Assert.Equal(new Size(96, 64), png.Size);
				// In the 96×64 image, an opaque centre and a transparent corner show that the
				// mask's levels reached the alpha channel.
				Assert.Equal(255, png.GetPixel(48, 32).A);
				Assert.Equal(0, png.GetPixel(2, 2).A);
			}
		}

		[Fact]
		public void AFileThatIsNotAnHpiKeepsTheEarlierLoad()
		{
			string notHpi = Path.GetTempFileName();
			File.WriteAllText(notHpi, "not an image");
			HPIHelper helper = new HPIHelper();
			Assert.True(helper.LoadFile("sample.hpi"));
			Image image = helper.GetImage();
			Assert.False(helper.LoadFile(notHpi));
			// Assert.Same shows that the failed load kept the earlier Bitmap instead of replacing
			// it.
			Assert.Same(image, helper.GetImage());
			Assert.Equal("sample", helper.GetFileName());
			File.Delete(notHpi);
		}
	}

	public class ConvertFormTests
	{
		[Fact]
		public void ConvertsTheHpiFilesOfAFolderAndSkipsTheBadOnes()
		{
			string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string destination = Path.Combine(source, "out");
			Directory.CreateDirectory(source);
			File.Copy("sample.hpi", Path.Combine(source, "sample.hpi"));
			// The .hpi name makes GetFiles pick this file up, but the missing signature makes
			// LoadFile fail, so it is skipped.
			File.WriteAllText(Path.Combine(source, "bad.hpi"), "not an image");
			using (ConvertForm form = new ConvertForm())
			{
				Assert.Equal(1, form.ConvertFiles(source, destination));
			}
			string[] written = Directory.GetFiles(destination);
			Array.Sort(written);
			Assert.Equal(new[] { "sample.jpg", "sample.png", "sample_mask.png" }, Array.ConvertAll(written, Path.GetFileName));
			// After sorting, written[0] is sample.jpg, which must hold the embedded JPEG bytes
			// unchanged.
			Assert.Equal(HPIHelperTests.Part(32, HPIHelperTests.MaskStart), File.ReadAllBytes(written[0]));
			Directory.Delete(source, true);
		}
	}
}
