/*
 * Runs the real module as a separate process, shared by the whole test collection, and gives each
 * test a Browser that talks to it over HTTP. The constructor walks up from the test binaries to
 * the folder holding start.sh, deletes the database file and starts the script on two free
 * loopback ports. It then polls the list page once a second until it answers with success, or
 * gives up after three minutes. Browser keeps cookies, so it keeps one server session. It parses
 * every response with AngleSharp and rebuilds each form post the way a browser would. Dispose
 * kills the server and its children.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Xunit;

namespace ModuleTests;

/// <summary>
/// Starts the module with the README's start command on free loopback ports and a fresh database.
/// </summary>
public sealed class ModuleFixture : IDisposable
{
    /// <summary>
    /// Get prefixes this folder to relative addresses; an address that starts with "/" is used
    /// unchanged.
    /// </summary>
    public const string Pages = "/FrmtsbficSubisdyParaT_tsbficSubisdyPara/";
    private readonly Process server;
    public Uri BaseUri { get; }

    public ModuleFixture()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh")))
            root = Path.GetDirectoryName(root);
        // File.Delete does nothing when the file is absent, so a first run needs no database.
        File.Delete(Path.Combine(root, "src", "App_Data", "tsbficSubisdyPara.db"));
        var info = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true };
        info.Environment["PORT"] = FreePort().ToString();
        info.Environment["FCGI_PORT"] = FreePort().ToString();
        server = Process.Start(info);
        // Output is redirected, so the empty handlers together with Begin*ReadLine keep both pipes
        // drained and the server never blocks on a full buffer.
        server.OutputDataReceived += (_, _) => { };
        server.ErrorDataReceived += (_, _) => { };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        BaseUri = new Uri($"http://127.0.0.1:{info.Environment["PORT"]}");

        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        // Result wraps a refused connection in an AggregateException, which is caught so the loop
        // retries, and a non-success status retries too. One attempt can wait up to the client's
        // 60-second timeout.
        for (var started = DateTime.UtcNow; ; Thread.Sleep(1000))
        {
            try
            {
                if (client.GetAsync(new Uri(BaseUri, Pages + "Default.aspx?MenuID=M1")).Result.IsSuccessStatusCode)
                    break;
            }
            catch (AggregateException) { }
            if (DateTime.UtcNow - started > TimeSpan.FromMinutes(3))
                throw new TimeoutException("The module did not start.");
        }
    }

    private static int FreePort()
    {
        // Binding to port 0 lets the OS choose a free port, which is read back and then released
        // for the server to use.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public Browser NewBrowser() => new(BaseUri);

    /// <summary>
    /// The whole process tree is killed, because bash starts the server as a child.
    /// </summary>
    public void Dispose() => server.Kill(entireProcessTree: true);
}

/// <summary>
/// xUnit creates one ModuleFixture for every class marked with this collection and disposes it
/// after the last class has run.
/// </summary>
[CollectionDefinition("module")]
public class ModuleCollection : ICollectionFixture<ModuleFixture> { }

/// <summary>
/// Keeps one session and posts the page's form back the way a browser does.
/// </summary>
public sealed class Browser
{
    private readonly HttpClient client;
    public IHtmlDocument Page { get; private set; }
    public HttpResponseMessage Response { get; private set; }
    public byte[] Body { get; private set; }

    public Browser(Uri baseUri)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = baseUri, Timeout = TimeSpan.FromSeconds(90) };
    }

    public string Html => Encoding.UTF8.GetString(Body);

    public Task Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url.StartsWith("/") ? url : ModuleFixture.Pages + url));

    /// <summary>
    /// Posts the form with the given fields set (a name with "" clears it) and the named button as submitter.
    /// </summary>
    public Task Post(string button, params (string Name, string Value)[] fields)
    {
        var form = Page.Forms[0];
        var values = new List<KeyValuePair<string, string>>();
        foreach (var element in form.Elements)
        {
            // Disabled inputs, submit or button inputs and unchecked checkboxes or radios are
            // skipped, as a browser skips them. Hidden fields such as the view state are posted.
            // Textareas are always sent.
            if (element is IHtmlInputElement input && !input.IsDisabled && input.Type is not ("submit" or "button")
                && (input.Type is not ("checkbox" or "radio") || input.IsChecked))
                values.Add(new(input.Name, input.Value));
            else if (element is IHtmlSelectElement select && !select.IsDisabled)
                values.Add(new(select.Name, select.Value));
            else if (element is IHtmlTextAreaElement text)
                values.Add(new(text.Name, text.Value));
        }
        // Each override first removes every value with that name: a null value leaves the field
        // out, and "" sends it empty.
        foreach (var (name, value) in fields)
        {
            values.RemoveAll(v => v.Key == name);
            if (value != null)
                values.Add(new(name, value));
        }
        // WebForms raises the click of the button whose name is posted; the value itself doesn't
        // matter.
        values.Add(new(button, "x"));
        // The form's action is resolved against the last request's address, so Post needs an
        // earlier Get.
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Response.RequestMessage.RequestUri, form.GetAttribute("action")))
        {
            Content = new FormUrlEncodedContent(values)
        });
    }

    private async Task Send(HttpRequestMessage request)
    {
        // Response, Body and Page are replaced together. The status is not checked, so error pages
        // are parsed like any other page.
        Response = await client.SendAsync(request);
        Body = await Response.Content.ReadAsByteArrayAsync();
        Page = new HtmlParser().ParseDocument(Html);
    }

    /// <summary>
    /// Value returns null for a textarea, which is why tests read txtExcuteEffects through
    /// TextContent.
    /// </summary>
    public string Value(string id) => (Page.GetElementById(id) as IHtmlInputElement)?.Value;

    /// <summary>
    /// This reads the checked attribute in the served markup and returns null when no option in the
    /// list carries it.
    /// </summary>
    public string Checked(string listId) => Page.QuerySelector($"#{listId} input[checked]")?.GetAttribute("value");

    /// <summary>The data rows of the list's grid, each as its cells' text.</summary>
    public List<string[]> Rows() => Page.QuerySelectorAll("#GridView1 tr[title]").Select(r => r.Children.Select(c => c.TextContent.Trim()).ToArray()).ToList();

    /// <summary>
    /// This throws when the page has no pagination div, for example on the no-permission page.
    /// </summary>
    public int ItemsCount => int.Parse(Page.GetElementById("divPagination").GetAttribute("itemscount"));
}
