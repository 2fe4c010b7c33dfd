// Stand-in for the app's login server, with the SMS service as a console line. On
// http://127.0.0.1:5080/: POST /user/code (mobile) makes a 6-digit code and prints it;
// POST /user/login (mobile, code) answers status 1 when the code is the last one sent to that
// number, else status 0. Every answer is HTTP 200 with {"status":…,"msg":…}; fields come from the
// form or the query string. Run it with `dotnet run --project stubs/AppServer`, or call Start.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class LoginServer
{
    public const string Address = "http://127.0.0.1:5080/";
    private static readonly ConcurrentDictionary<string, string> codes = new ConcurrentDictionary<string, string>();

    public static void Main()
    {
        Start();
        Console.WriteLine("login server on " + Address);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start()
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(Address);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                Answer(await listener.GetContextAsync());
            }
        });
        return listener;
    }

    /// <summary>
    /// The last code sent to a number, as its phone would show it.
    /// </summary>
    public static string CodeFor(string mobile)
    {
        string code;
        return codes.TryGetValue(mobile, out code) ? code : null;
    }

    private static void Answer(HttpListenerContext context)
    {
        NameValueCollection fields = HttpUtility.ParseQueryString(context.Request.Url.Query);
        using (StreamReader body = new StreamReader(context.Request.InputStream))
        {
            fields.Add(HttpUtility.ParseQueryString(body.ReadToEnd()));
        }
        string mobile = fields["mobile"];
        int status = 0;
        string msg;
        switch (context.Request.Url.AbsolutePath)
        {
            case "/user/code":
                if (string.IsNullOrEmpty(mobile))
                {
                    msg = "no mobile";
                    break;
                }
                string code = Random.Shared.Next(1000000).ToString("D6");
                codes[mobile] = code;
                Console.WriteLine("code for " + mobile + ": " + code);
                status = 1;
                msg = "code sent";
                break;
            case "/user/login":
                bool right = mobile != null && CodeFor(mobile) == fields["code"];
                status = right ? 1 : 0;
                msg = right ? "signed in" : "wrong code";
                break;
            default:
                msg = "no such service";
                break;
        }
        byte[] answer = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { status, msg }));
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(answer);
        context.Response.Close();
    }
}
