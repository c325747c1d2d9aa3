/*
 * Exports every slide of a .pptx presentation as PNG images into a directory, using PowerPoint
 * through COM interop. Main reads the presentation path and output directory from the first two
 * arguments and checks both with the two helpers, which write to stderr on failure. When both
 * checks pass, it opens the presentation and saves each slide as "<number>.png" at 320x240. It
 * returns 0 after the export, and 1 when arguments are missing or a check fails.
 */
using System;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Application = Microsoft.Office.Interop.PowerPoint.Application;

namespace slides
{
    class Program
    {
        static bool CheckIfPPT(string pptPath)
        {
            if (File.Exists(pptPath))
            {
                // The comparison is exact and case-sensitive, so "deck.PPTX" or "deck.ppt" is
                // rejected.
                if (Path.GetExtension(pptPath) == ".pptx")
                {
                    return true;
                }
                else
                {
                    Console.Error.WriteLine($"{pptPath} is not a Powerpoint File");
                    return false;
                }
            }
            else
            {
                Console.Error.WriteLine($"{pptPath} is not a PowerPoint File");
                return false;
            }
        }
        
        static bool CheckIfDir(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                var attr = File.GetAttributes(dirPath);

                if (attr.HasFlag(FileAttributes.Directory))
                {
                    return true;
                }
                else
                {
                    Console.Error.WriteLine($"{dirPath} is not a Directory");
                    return false;
                }
                
            }
            else
            {
                Console.Error.WriteLine($"{dirPath} is not a Directory");
                return false;
            }
        }
        
        static int Main(string[] args)
        {
            if (args.Length >= 2)
            {
                string pptPath = args[0];
                string dirPath = args[1];

                // The single & does not short-circuit, so both checks always run and both errors
                // are printed when both inputs are bad.
                bool proceed = CheckIfPPT(pptPath) & CheckIfDir(dirPath);
                if (proceed)
                {
                    Console.WriteLine(pptPath);
                    Console.WriteLine(dirPath);
                    Console.WriteLine("Going Along!");
                    var pptApplication = new Application();
                    // The three false flags open the file not read-only, not untitled and without
                    // a visible window.
                    Presentation currentPptFile = pptApplication.Presentations.Open(pptPath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                    var slideCount = currentPptFile.Slides.Count;
                    for (int i = 0; i < slideCount; i++)
                    {
                        // PowerPoint's Slides collection is 1-based, so the loop index is shifted;
                        // i = 0 exports slide 1 to "<dir>/1.png".
                        int slideIndex = i + 1;
                        var exportedFilePath = Path.Combine(dirPath, slideIndex.ToString());
                        // The file name has no extension until ".png" is added here; 320 and 240
                        // set the pixel width and height.
                        currentPptFile.Slides[slideIndex].Export($"{exportedFilePath}.png", "png", 320, 240);
                        Console.WriteLine($"Exported Slide {slideIndex.ToString()} -> {exportedFilePath}.png");
                    }
                    Console.WriteLine($"Successfully Exported {slideCount.ToString()} Slides as Images");
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                Console.Error.WriteLine($"Not enough arguments. Only {args.Length} arguments were provided");
                return 1;
            }
        }

    }
}
