// Stand-in for the cloud-save transfer server (datatransfer.php): answers from a saves file, on a loopback port (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public static class CloudServer
{
    private static readonly string[] SaveFields = { "planedata", "leveldata", "settingsdata", "analyticsdata", "iabdata", "coindata", "analyticsdeviceid" };

    public static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: CloudServer <prefix, e.g. http://127.0.0.1:5123/> <saves file>");
            Environment.Exit(2);
        }
        Start(args[0], args[1]);
        Console.WriteLine("CloudServer: listening on " + args[0] + " with saves from " + args[1]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary> Starts answering on the prefix; Stop or Close the listener to end it. </summary>
    public static HttpListener Start(string Prefix, string SavesFile)
    {
        HttpListener Listener = new HttpListener();
        Listener.Prefixes.Add(Prefix);
        Listener.Start();
        Task.Run(() => Serve(Listener, SavesFile));
        return Listener;
    }

    private static void Serve(HttpListener Listener, string SavesFile)
    {
        while (Listener.IsListening)
        {
            HttpListenerContext Context;
            try
            {
                Context = Listener.GetContext();
            }
            catch (Exception)
            {
                return; // Stopped
            }
            try
            {
                Answer(Context, SavesFile);
            }
            catch (Exception Ex)
            {
                Console.Error.WriteLine("CloudServer: " + Ex.Message);
                try
                {
                    Context.Response.StatusCode = 500;
                    Context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    private static void Answer(HttpListenerContext Context, string SavesFile)
    {
        HttpListenerRequest Request = Context.Request;
        if (!Request.Url.AbsolutePath.EndsWith("/datatransfer.php", StringComparison.Ordinal))
        {
            Reply(Context.Response, 404, "Not found");
            return;
        }
        if (Request.HttpMethod != "POST")
        {
            Reply(Context.Response, 405, "POST only");
            return;
        }

        string Body;
        using (StreamReader Reader = new StreamReader(Request.InputStream, Encoding.UTF8))
            Body = Reader.ReadToEnd();
        Dictionary<string, string> Form = ParseForm(Body);

        string BundleID;
        Form.TryGetValue("bundleid", out BundleID);
        JsonObject Save = string.IsNullOrEmpty(BundleID) || !Form.ContainsKey("deviceuid") ? null : FindSave(SavesFile, BundleID);

        JsonObject Result = new JsonObject();
        if (Save == null)
        {
            Result["response"] = "LOAD_FAILURE";
        }
        else
        {
            Result["response"] = "LOAD_SUCCESS";
            foreach (string Field in SaveFields)
            {
                JsonNode Value;
                if (Save.TryGetPropertyValue(Field, out Value) && Value != null)
                    Result[Field] = Value.GetValue<string>();
            }
        }
        Console.WriteLine("CloudServer: request for " + BundleID + ": " + Result["response"]);
        Reply(Context.Response, 200, Result.ToJsonString());
    }

    private static JsonObject FindSave(string SavesFile, string BundleID)
    {
        if (!File.Exists(SavesFile))
            return null;
        JsonObject Saves = JsonNode.Parse(File.ReadAllText(SavesFile)) as JsonObject;
        JsonNode Save;
        if (Saves == null || !Saves.TryGetPropertyValue(BundleID, out Save))
            return null;
        return Save as JsonObject;
    }

    private static Dictionary<string, string> ParseForm(string Body)
    {
        Dictionary<string, string> Form = new Dictionary<string, string>();
        foreach (string Pair in Body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int Split = Pair.IndexOf('=');
            string Key = Split < 0 ? Pair : Pair.Substring(0, Split);
            string Value = Split < 0 ? string.Empty : Pair.Substring(Split + 1);
            Form[WebUtility.UrlDecode(Key)] = WebUtility.UrlDecode(Value);
        }
        return Form;
    }

    private static void Reply(HttpListenerResponse Response, int Status, string Text)
    {
        byte[] Bytes = Encoding.UTF8.GetBytes(Text);
        Response.StatusCode = Status;
        Response.ContentType = Status == 200 ? "application/json" : "text/plain";
        Response.ContentLength64 = Bytes.Length;
        Response.OutputStream.Write(Bytes, 0, Bytes.Length);
        Response.Close();
    }
}
