// Stand-in for PowerPoint's interop library (Microsoft.Office.Interop.PowerPoint and
// Microsoft.Office.Core), a host program that cannot run here. It holds only the members that
// Program.cs calls: a deck's slides are counted from the slide parts of its .pptx package, and
// each slide is exported as a blank picture, since slides are not rendered.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoFalse = 0
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();
    }

    public class Presentations
    {
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            using (var package = ZipFile.OpenRead(FileName))
            {
                int count = package.Entries.Count(e => Regex.IsMatch(e.FullName, @"^ppt/slides/slide\d+\.xml$"));
                return new Presentation(new Slides(count));
            }
        }
    }

    public class Presentation
    {
        public Presentation(Slides slides)
        {
            Slides = slides;
        }

        public Slides Slides { get; }
    }

    public class Slides
    {
        public Slides(int count)
        {
            Count = count;
        }

        public int Count { get; }

        // 1-based, as PowerPoint's collection is.
        public Slide this[int index] =>
            index >= 1 && index <= Count ? new Slide() : throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class Slide
    {
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            using (var bitmap = new SKBitmap(ScaleWidth, ScaleHeight))
            {
                bitmap.Erase(SKColors.White);
                using (var data = bitmap.Encode(Enum.Parse<SKEncodedImageFormat>(FilterName, true), 100))
                using (var file = File.Create(FileName))
                {
                    data.SaveTo(file);
                }
            }
        }
    }
}
