/*
 * Stand-in for the product site (http://apps.vendor.example), which is not reachable here. It
 * serves over HTTP the files of a folder, such as splitfolio.latest holding the latest version,
 * and answers 404 for a name the folder does not hold. splitfolio reaches it through the standard
 * proxy setting: http_proxy=http://127.0.0.1:PORT.
 * Use: UpdateSite FOLDER PORT
 */
using System;
using System.IO;
using System.Net;

class Program
{
    static void Main(string[] args)
    {
        string folder = args[0];
        var listener = new HttpListener();
        // "+" takes the requests for any host, so the proxied ones for apps.vendor.example too.
        listener.Prefixes.Add("http://+:" + args[1] + "/");
        listener.Start();
        Console.WriteLine("Serving " + folder + " on port " + args[1]);
        while (true)
        {
            var context = listener.GetContext();
            string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
            if (File.Exists(file))
            {
                byte[] body = File.ReadAllBytes(file);
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }
}
