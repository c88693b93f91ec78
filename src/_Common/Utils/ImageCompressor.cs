/*
 * Re-encodes an image stream as JPEG, scaling it down so its longer side fits a limit and
 * redrawing it upright according to its EXIF orientation tag. Each public method first reads the
 * EXIF metadata, rewinds the stream, decodes it with SkiaSharp, resizes if needed, then encodes
 * into a new MemoryStream positioned at 0. Each intermediate bitmap is disposed by the step that
 * replaces it, so callers own only the returned stream. The input stream must be seekable because
 * it is rewound between reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using SkiaSharp;
using LanvaNix.ExtensionMethods;

namespace LanvaNix._Common.Utils
{
	public static class ImageCompressor
	{
		public enum ExifOrientation
		{
			Unspecified = 0,
			Normal = 1,
			FlippedHorizontally = 2,
			UpsideDown = 3,
			FlippedVertically = 4,
			Rotated90CounterClockwiseFlippedHorizontally = 5,
			Rotated90CounterClockwise = 6,
			Rotated90ClockwiseFlippedHorizontally = 7,
			Rotated90Clockwise = 8
		}

		/// <summary>
		/// Resizes only when the longer side exceeds maxSizeThreshold, and a square image counts as
		/// landscape. With the default threshold of 1920, a 4000x3000 photo becomes 1920x1440,
		/// while a 1000x800 photo is only re-encoded.
		/// </summary>
		public static Stream CompressImage (Stream inputStream, int quality = 100, int maxSizeThreshold = 1920)
		{
			if (maxSizeThreshold <= 0)
				throw new ArgumentOutOfRangeException (nameof (maxSizeThreshold), "Max size threshold must be greater than zero.");

			if (quality < 0 || quality > 100)
				throw new ArgumentOutOfRangeException (nameof (quality), "Quality should be between 0 and 100.");

			ExifIfd0Directory inputExifSub = GetExifSubIfdDirectory (inputStream);
			inputStream.Position = 0;

			var bitmap = DecodeImage (inputStream);
			var isPortrait = bitmap.Height > bitmap.Width;
			var targetSize = DetermineTargetSize (bitmap, isPortrait, maxSizeThreshold);

			if (targetSize <= 0)
				return CompressImage (bitmap, quality, inputExifSub);

			return ResizeAndCompress (bitmap, targetSize, isPortrait, quality, inputExifSub);
		}

		/// <summary>
		/// Unlike CompressImage, this always scales to targetSize, even when that enlarges the
		/// image.
		/// </summary>
		public static Stream ResizeImage (Stream inputStream, int targetSize, int quality)
		{
			if (targetSize <= 0)
				throw new ArgumentOutOfRangeException (nameof (targetSize), "Target size must be greater than zero.");

			ExifIfd0Directory inputExifSub = GetExifSubIfdDirectory (inputStream);
			inputStream.Position = 0;

			var bitmap = DecodeImage (inputStream);
			var isPortrait = bitmap.Height > bitmap.Width;

			return ResizeAndCompress (bitmap, targetSize, isPortrait, quality, inputExifSub);
		}

		/// <summary>
		/// Returns 0 to mean no resize; a side exactly equal to the threshold does not trigger one.
		/// </summary>
		static int DetermineTargetSize (SKBitmap bitmap, bool isPortrait, int maxSizeThreshold)
		{
			return (isPortrait && bitmap.Height > maxSizeThreshold) || (!isPortrait && bitmap.Width > maxSizeThreshold) ? maxSizeThreshold : 0;
		}

		static Stream ResizeAndCompress (SKBitmap bitmap, int targetSize, bool isPortrait, int quality, ExifIfd0Directory exifSub)
		{
			if (targetSize <= 0)
				throw new ArgumentOutOfRangeException (nameof (targetSize), "Target size must be greater than zero.");

			// The ratio is always the short side over the long side. A 3000x4000 portrait at
			// target 1920 gives 0.75 and a 1440x1920 result. The int cast truncates toward zero.
			var aspectRatio = (isPortrait) ? (float)bitmap.Width / (float)bitmap.Height : (float)bitmap.Height / (float)bitmap.Width;
			int newHeight = (isPortrait) ? targetSize : (int)(targetSize * aspectRatio);
			int newWidth = (isPortrait) ? (int)(targetSize * aspectRatio) : targetSize;

			var resizeInfo = new SKImageInfo (newWidth, newHeight);
			var resizedBitmap = bitmap.Resize (resizeInfo, SKFilterQuality.Medium);
			// The source bitmap is released here, and from this point only the resized copy
			// exists.
			bitmap.Dispose ();

			return CompressImage (resizedBitmap, quality, exifSub);
		}

		static Stream CompressImage (SKBitmap bitmap, int quality, ExifIfd0Directory exifSub)
		{
			// This method is intentionally address @skia bug
			// https://bugs.chromium.org/p/skia/issues/detail?id=10515
			if (exifSub is not null)
			{
				// Rotation is applied after any resizing, so the width and height swap uses the
				// scaled dimensions.
				bitmap = CorrectRotation (bitmap, exifSub);
			}

			using var image = SKImage.FromBitmap (bitmap);
			var data = image.Encode (SKEncodedImageFormat.Jpeg, quality);
			var encodedStream = new MemoryStream ();
			data.SaveTo (encodedStream);
			// The stream is rewound so callers read from the start, and the encoded data is
			// disposed only after it has been copied.
			encodedStream.Seek (0, SeekOrigin.Begin);
			data.Dispose ();
			// This disposes the bitmap passed in, or the rotated bitmap that replaced it, so
			// callers must not use it afterwards.
			bitmap.Dispose ();

			return encodedStream;
		}

		/// <summary>
		/// Draws the bitmap onto a new canvas using the transform that undoes its EXIF orientation.
		/// If the tag is missing or drawing fails, the input bitmap is returned unchanged.
		/// </summary>
		static SKBitmap CorrectRotation (SKBitmap bitmap, ExifIfd0Directory exifIfd0Directory)
		{
			try
			{
				if (exifIfd0Directory is not null && exifIfd0Directory.TryGetInt32 (ExifDirectoryBase.TagOrientation, out var orientationValue))
				{
					// Enum.TryParse accepts any integer string, so a value such as 9 parses to an
					// undefined member and falls through to the default branch, leaving the pixels
					// as they are.
					var exifOrientation = Enum.TryParse (orientationValue.ToString (), out ExifOrientation exifOrientationParsed)
						? exifOrientationParsed
						: ExifOrientation.Unspecified;

					var swapDimensions = exifOrientation is ExifOrientation.Rotated90CounterClockwiseFlippedHorizontally
						or ExifOrientation.Rotated90CounterClockwise
						or ExifOrientation.Rotated90ClockwiseFlippedHorizontally
						or ExifOrientation.Rotated90Clockwise;

					// Orientations 5 to 8 swap width and height, so a 4000x3000 source tagged 6
					// gets a 3000x4000 canvas.
					var rotated = swapDimensions
						? new SKBitmap (bitmap.Height, bitmap.Width, isOpaque: false)
						: new SKBitmap (bitmap.Width, bitmap.Height, isOpaque: false);

					using (var surface = new SKCanvas (rotated))
					{
						var middleX = bitmap.Width / 2f;
						var middleY = bitmap.Height / 2f;

						// Moves the source centre onto the target centre. For the 4000x3000 case
						// the offset is (-500, 500), and the rotation about the source centre then
						// turns the image into place.
						surface.Translate (rotated.Width / 2f - middleX, rotated.Height / 2f - middleY);

						switch (exifOrientation)
						{
							case ExifOrientation.FlippedHorizontally:
								surface.Scale (-1, 1, middleX, middleY);
								break;
							case ExifOrientation.UpsideDown:
								surface.RotateDegrees (180, middleX, middleY);
								break;
							case ExifOrientation.FlippedVertically:
								surface.Scale (1, -1, middleX, middleY);
								break;
							case ExifOrientation.Rotated90CounterClockwiseFlippedHorizontally:
								surface.RotateDegrees (90, middleX, middleY);
								surface.Scale (-1, 1, middleX, middleY);
								break;
							case ExifOrientation.Rotated90CounterClockwise:
								surface.RotateDegrees (90, middleX, middleY);
								break;
							case ExifOrientation.Rotated90ClockwiseFlippedHorizontally:
								surface.RotateDegrees (-90, middleX, middleY);
								surface.Scale (-1, 1, middleX, middleY);
								break;
							case ExifOrientation.Rotated90Clockwise:
								surface.RotateDegrees (-90, middleX, middleY);
								break;
							case ExifOrientation.Unspecified:
							case ExifOrientation.Normal:
							default:
								// Do nothing
								break;
						}

						// Draws at the origin; all placement comes from the transform set up
						// above.
						surface.DrawBitmap (bitmap, 0, 0);
					}

					bitmap.Dispose ();
					bitmap = rotated;
				}
			}
			catch (Exception ex)
			{
				// The failure is reported without rethrowing, so compression continues with the
				// image as it was.
				ex.ReportNonFatalException ();
			}

			return bitmap;
		}

		static ExifIfd0Directory GetExifSubIfdDirectory (Stream inputStream)
		{
			try
			{
				inputStream.Position = 0;
				IReadOnlyList<MetadataExtractor.Directory> directories = ImageMetadataReader.ReadMetadata (inputStream);

				// Only the first IFD0 directory is used. Null here means no orientation correction
				// is applied later.
				return directories.OfType<ExifIfd0Directory> ().FirstOrDefault ();
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException ();
				return null;
			}
		}

		static SKBitmap DecodeImage (Stream inputStream)
		{
			inputStream.Position = 0;

			var bitmap = SKBitmap.Decode (inputStream);

			// Decode gives null when it cannot read the data, and that is turned into an exception
			// here.
			if (bitmap is null)
			{
				throw new InvalidOperationException ("Failed to decode the image.");
			}

			return bitmap;
		}
	}
}
