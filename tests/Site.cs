/*
 * Gives the tests a running copy of the site. The constructor starts the host on a port derived
 * from the process id and polls until the portal stub answers, and Dispose stops the host and
 * removes the copy. Sql runs sqlite3 against the copied database. Browser rebuilds the form from
 * the last HTML with regular expressions and posts it to the data entry page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Copies the built site beside a fresh database and serves it with stubs/start on a port of its own.
public class Site : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("bwg").FullName;
    readonly Process host;
    /// <summary>
    /// Ports fall between 20000 and 39999; for example, process id 12345 gives port 32345.
    /// </summary>
    public readonly string Url = "http://127.0.0.1:" + (20000 + Environment.ProcessId % 20000) + "/";

    public Site()
    {
        // bash receives the temporary directory as $0, so every copy target resolves there.
        Run("bash", "-c", "cp -r Web.config bin src stubs node_modules \"$0\" && mkdir \"$0/App_Data\" && cp App_Data/bwg.sql \"$0/App_Data\"", dir);
        host = Process.Start(new ProcessStartInfo("bash", new[] { dir + "/stubs/start", new Uri(Url).Port.ToString() }));
        // Makes at most 120 checks, 500 ms apart, which is about a minute.
        for (int i = 0; i < 120 && !Up(); i++) Thread.Sleep(500);
    }

    bool Up()
    {
        // .Result wraps a refused connection in AggregateException, which counts as not up.
        try { return new HttpClient().GetAsync(Url + "stubs/portal.aspx").Result.IsSuccessStatusCode; }
        catch (AggregateException) { return false; }
    }

    public string Sql(string query) => Run("sqlite3", dir + "/App_Data/bwg.db", query).Trim();

    static string Run(string file, params string[] args)
    {
        var p = Process.Start(new ProcessStartInfo(file, args) { WorkingDirectory = AppContext.BaseDirectory + "../../../..", RedirectStandardOutput = true });
        // Output is read to the end before waiting, so a full stdout pipe cannot block the child.
        // A nonzero exit fails the calling test.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        return output;
    }

    public void Dispose()
    {
        // Passing true kills the whole process tree started by the start script.
        host.Kill(true);
        Directory.Delete(dir, true);
    }
}

// A browser's session: keeps its cookies and posts the form's fields back, naming the postback's event target.
public class Browser
{
    /// <summary>
    /// The cookie container keeps the cookies from the portal visit for every later post.
    /// </summary>
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    readonly string url;
    public string Html;

    public Browser(Site site, string munic = "1")
    {
        url = site.Url + "src/dataentrybwg.aspx";
        Html = http.GetStringAsync(site.Url + "stubs/portal.aspx?user=Asha&contact=9800000001&munic=" + munic + "&municname=M").Result;
    }

    public string Post(string target, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        // Inputs whose tag has type="submit" are skipped, and an input with no value attribute
        // posts an empty string.
        foreach (Match input in Regex.Matches(Html, "<input (?![^>]*type=\"submit\")[^>]*name=\"([^\"]+)\"[^>]*>"))
            form[input.Groups[1].Value] = Attribute(input.Value, "value");
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            // A select posts its selected option, or else its first option; a select with no
            // options is left out.
            var option = Regex.Match(select.Value, "<option selected=\"selected\"[^>]*>");
            if (!option.Success) option = Regex.Match(select.Value, "<option [^>]*>");
            if (option.Success) form[select.Groups[1].Value] = Attribute(option.Value, "value");
        }
        form["__EVENTTARGET"] = target;
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        var response = http.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        Html = response.Content.ReadAsStringAsync().Result;
        return response.RequestMessage.RequestUri.AbsolutePath;
    }

    public string Value(string input) => Attribute(Regex.Match(Html, "<input [^>]*name=\"" + input + "\"[^>]*>").Value, "value");

    string Select(string name) => Regex.Match(Html, "<select name=\"" + name + "\".*?</select>", RegexOptions.Singleline).Value;

    public string Selected(string select) => Regex.Match(Select(select), "<option selected=\"selected\"[^>]*>([^<]*)<").Groups[1].Value;

    /// <summary>
    /// Options with empty text are skipped, because the pattern needs at least one character.
    /// </summary>
    public string Options(string select) => string.Join(",", Regex.Matches(Select(select), ">([^<]+)</option>").Select(m => m.Groups[1].Value));

    static string Attribute(string tag, string name) => WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
}
