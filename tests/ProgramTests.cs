/*
 * Tests the `slides` program end to end by invoking its entry point with argument arrays and
 * capturing the exit code, standard output and standard error. One test builds a minimal .pptx zip
 * and checks the messages, the numbered 320 by 240 PNGs and that no extra picture appears. The
 * other checks exit code 1 and the error messages for bad arguments.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using SkiaSharp;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets its own temp directory.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory().FullName;

    // Runs the program through its entry point, as `slides` is started.
    static (int code, string output, string errors) Run(params string[] args)
    {
        var output = new StringWriter();
        var errors = new StringWriter();
        Console.SetOut(output);
        Console.SetError(errors);
        // The args array is wrapped in an object array because it is the entry point's single
        // parameter.
        var code = (int)Assembly.Load("slides").EntryPoint.Invoke(null, new object[] { args });
        return (code, output.ToString(), errors.ToString());
    }

    [Fact]
    public void ExportsEachSlideAsNumberedPicture()
    {
        var deck = Path.Combine(dir, "deck.pptx");
        using (var zip = ZipFile.Open(deck, ZipArchiveMode.Create))
        {
            // The rels entry lies under _rels, so the deck counts two slides, not three.
            foreach (var part in new[] { "ppt/slides/slide1.xml", "ppt/slides/slide2.xml", "ppt/slides/_rels/slide1.xml.rels" })
            {
                using var writer = new StreamWriter(zip.CreateEntry(part).Open());
                writer.Write("<p:sld/>");
            }
        }
        var output = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;

        var (code, text, _) = Run(deck, output);

        Assert.Equal(0, code);
        Assert.Contains($"Exported Slide 2 -> {Path.Combine(output, "2")}.png", text);
        Assert.Contains("Successfully Exported 2 Slides as Images", text);
        foreach (var n in new[] { 1, 2 })
        {
            var info = SKBitmap.DecodeBounds(Path.Combine(output, $"{n}.png"));
            Assert.Equal((320, 240), (info.Width, info.Height));
        }
        Assert.False(File.Exists(Path.Combine(output, "3.png")));
    }

    [Fact]
    public void RefusesBadArguments()
    {
        var (code, _, errors) = Run("deck.pptx");
        Assert.Equal(1, code);
        Assert.Contains("Not enough arguments. Only 1 arguments were provided", errors);

        var text = Path.Combine(dir, "deck.txt");
        File.WriteAllText(text, "");
        var missing = Path.Combine(dir, "missing");
        (code, _, errors) = Run(text, missing);
        Assert.Equal(1, code);
        Assert.Contains($"{text} is not a Powerpoint File", errors);
        Assert.Contains($"{missing} is not a Directory", errors);
    }
}
