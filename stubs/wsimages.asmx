<%@ WebService Language="C#" Class="WSImages" %>
// Stand-in for the image service: serves the files of the folder named by IMAGES_DIR.
using System;
using System.IO;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class WSImages : WebService
{
    private static readonly string Folder = Environment.GetEnvironmentVariable("IMAGES_DIR");

    [WebMethod]
    public string[] ListImages()
    {
        return Array.ConvertAll(Directory.GetFiles(Folder), Path.GetFileName);
    }

    [WebMethod]
    public byte[] GetImage(string imgName)
    {
        return File.ReadAllBytes(Path.Combine(Folder, imgName));
    }
}
