// Stand-in for the WhatsApp message gateway that the POS sends the bill reprint OTP through. It
// sends nothing: it listens on 127.0.0.1, takes each message posted to it (form fields number and
// text), appends it to an outbox file as "number<TAB>text" and prints it.
// Usage: WhatsApp [port=8081] [outbox file=outbox.txt]
using System.Net;
using System.Web;

int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
string outbox = Path.GetFullPath(args.Length > 1 ? args[1] : "outbox.txt");
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"WhatsApp gateway stand-in on http://127.0.0.1:{port}/, outbox {outbox}");
while (true)
{
    var context = listener.GetContext();
    using (var reader = new StreamReader(context.Request.InputStream))
    {
        var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
        string line = form["number"] + "\t" + form["text"];
        File.AppendAllText(outbox, line + Environment.NewLine);
        Console.WriteLine(line);
    }
    context.Response.StatusCode = 200;
    context.Response.Close();
}
