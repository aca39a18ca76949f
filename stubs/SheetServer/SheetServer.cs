// Stand-in for the level-design sheet server: serves GET /{Name}.csv from a folder on 127.0.0.1, else 404.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public static class SheetServer
{
    static HttpListener listener;

    public static void Start(string folder, int port)
    {
        Stop();
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        HttpListener serving = listener;
        string root = Path.GetFullPath(folder);
        Task.Run(() => Serve(serving, root));
    }

    public static void Stop()
    {
        if (listener != null)
        {
            listener.Close();
            listener = null;
        }
    }

    static async Task Serve(HttpListener serving, string root)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await serving.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
            string file = Path.Combine(root, name);
            if (context.Request.HttpMethod == "GET" && name.EndsWith(".csv") && Path.GetFileName(name) == name && File.Exists(file))
            {
                byte[] data = File.ReadAllBytes(file);
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }
}
