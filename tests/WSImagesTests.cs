/*
 * Tests the image web service end to end: the fixture fills a fresh temp folder with two files,
 * points IMAGES_DIR at it, starts FastCGI and nginx from the stubs folder and waits until the
 * service answers. The tests check listing and fetching through both plain and Begin/End calls,
 * and Dispose stops both processes and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using Xunit;

public class Service : IDisposable
{
    public const string Url = "http://127.0.0.1:8080/wsimages.asmx";
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly Process fastcgi;
    private readonly Process nginx;

    public Service()
    {
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "a.png"), new byte[] { 0, 1, 255 });
        File.WriteAllBytes(Path.Combine(folder, "b.gif"), new byte[1]);
        // Resolved four levels up from the test output directory.
        string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        // Set before starting the processes so they inherit it.
        Environment.SetEnvironmentVariable("IMAGES_DIR", folder);
        fastcgi = Process.Start(new ProcessStartInfo("fastcgi-mono-server4", "/applications=/:" + stubs + " /socket=tcp:127.0.0.1:9000") { UseShellExecute = false });
        nginx = Process.Start(new ProcessStartInfo("nginx", "-p " + stubs + " -c nginx.conf") { UseShellExecute = false });
        // The filter lets 60 failures pass with a 500 ms pause each, about 30 seconds; the 61st
        // failure propagates and fails the fixture.
        for (int i = 0; ; i++)
        {
            try
            {
                new WSImages { Url = Url }.ListImages();
                return;
            }
            catch (Exception) when (i < 60)
            {
                Thread.Sleep(500);
            }
        }
    }

    public void Dispose()
    {
        nginx.Kill();
        fastcgi.Kill();
        Directory.Delete(folder, true);
    }
}

public class WSImagesTests : IClassFixture<Service>
{
    private readonly WSImages images = new WSImages { Url = Service.Url };

    [Fact]
    public void ListImagesNamesEveryFile()
    {
        string[] expected = { "a.png", "b.gif" };
        // Sorted so the check ignores the order the service lists files in.
        Assert.Equal(expected, images.ListImages().OrderBy(name => name));
        Assert.Equal(expected, images.EndListImages(images.BeginListImages(null, null)).OrderBy(name => name));
    }

    [Fact]
    public void GetImageReturnsTheFileBytes()
    {
        byte[] expected = { 0, 1, 255 };
        Assert.Equal(expected, images.GetImage("a.png"));
        Assert.Equal(expected, images.EndGetImage(images.BeginGetImage("a.png", null, null)));
    }

    [Fact]
    public void EndGetImageThrowsTheServerFault()
    {
        IAsyncResult result = images.BeginGetImage("none.png", null, null);
        // The fault is expected from the End call rather than from Begin.
        Assert.Throws<SoapException>(() => images.EndGetImage(result));
    }
}
