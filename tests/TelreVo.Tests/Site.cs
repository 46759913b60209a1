using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TelreVo.Tests
{
    /// <summary>
    /// One user's browser on the running site: cookies kept (the session), redirects followed.
    /// The site's address is TELREVO_URL, else http://127.0.0.1:8080/.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public static readonly Uri BaseUrl = new Uri(Environment.GetEnvironmentVariable("TELREVO_URL") ?? "http://127.0.0.1:8080/");

        private readonly HttpClient client;

        public Site()
        {
            Cookies = new CookieContainer();
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true })
            {
                BaseAddress = BaseUrl,
                Timeout = TimeSpan.FromMinutes(5)
            };
        }

        public CookieContainer Cookies { get; }

        /// <summary>Gets a page (path relative to the site, e.g. "loginnew.aspx").</summary>
        public Task<Page> Get(string path)
        {
            return Send(() => client.GetAsync(path));
        }

        /// <summary>Posts form fields (a service's HTTP POST, or a form of its own).</summary>
        public Task<Page> Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            FormUrlEncodedContent body = new FormUrlEncodedContent(fields);
            return Send(() => client.PostAsync(path, body));
        }

        // nginx answers 502 when Mono's FastCGI server drops the connection of a request it was sent
        // (seen once in CI); it sends a GET once more itself, not a POST: here either goes once more.
        // Mono's thread aborts (Response.Redirect ends a request so) now and then reach another
        // request's thread under load: its 500 page goes once more too, as the 502.
        private static async Task<Page> Send(Func<Task<HttpResponseMessage>> send)
        {
            Page page = await Read(await send());
            if (page.Status == HttpStatusCode.BadGateway || page.Status == HttpStatusCode.InternalServerError && MonoAborts.Contains(page.Message))
                page = await Read(await send());
            return page;
        }

        private static readonly string[] MonoAborts = { "Thread was being aborted.", "Unable to reset abort because no abort was requested." };

        private static async Task<Page> Read(HttpResponseMessage response)
        {
            using (response)
                return await Page.Read(response);
        }

        /// <summary>
        /// Posts a WebForms page back as a browser does: its form's fields as they are
        /// (__VIEWSTATE, __EVENTVALIDATION ...), with the given ones changed, and the clicked button
        /// (a submit button's name; or, with eventTarget, the control a __doPostBack names).
        /// </summary>
        public Task<Page> PostBack(Page page, string button, IDictionary<string, string> fields = null, string eventTarget = null)
        {
            return Post(new Uri(page.Url, page.FormAction()).ToString(), Form(page, button, fields, eventTarget));
        }

        /// <summary>Posts a page back as PostBack does, as a form with a file (multipart), as a browser's file field sends it.</summary>
        public async Task<Page> PostBackWithFile(Page page, string button, IDictionary<string, string> fields, string fileField, string fileName, string content)
        {
            using (MultipartFormDataContent body = new MultipartFormDataContent())
            {
                foreach (KeyValuePair<string, string> field in Form(page, button, fields, null))
                {
                    StringContent part = new StringContent(field.Value);
                    part.Headers.ContentType = null;
                    body.Add(part, field.Key);
                }
                body.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(content)), fileField, fileName);
                return await Send(() => client.PostAsync(new Uri(page.Url, page.FormAction()), body));
            }
        }

        // The page's form fields as they are, with the given ones changed, and the clicked button or
        // the control a __doPostBack names.
        private static Dictionary<string, string> Form(Page page, string button, IDictionary<string, string> fields, string eventTarget)
        {
            Dictionary<string, string> form = page.Fields();
            if (fields != null)
                foreach (KeyValuePair<string, string> field in fields)
                    form[field.Key] = field.Value;
            if (eventTarget != null)
            {
                form["__EVENTTARGET"] = eventTarget;
                form["__EVENTARGUMENT"] = "";
            }
            if (button != null)
                form[button] = page.Buttons().TryGetValue(button, out string text) ? text : button;
            return form;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    /// <summary>A page as the site sent it, with the form fields it shows.</summary>
    public sealed class Page
    {
        private static readonly Regex Tag = new Regex(@"<(input|select|textarea|form)\b([^>]*)>", RegexOptions.IgnoreCase);
        private static readonly Regex Attribute = new Regex(@"([\w:.-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");
        private static readonly Regex Option = new Regex(@"<option\b([^>]*)>", RegexOptions.IgnoreCase);

        public HttpStatusCode Status { get; private set; }
        public Uri Url { get; private set; }
        public string Html { get; private set; }

        public static async Task<Page> Read(HttpResponseMessage response)
        {
            return new Page
            {
                Status = response.StatusCode,
                Url = response.RequestMessage.RequestUri,
                Html = await response.Content.ReadAsStringAsync()
            };
        }

        /// <summary>The message of an error page (ASP.NET's exception message), else the page's title.</summary>
        public string Message
        {
            get
            {
                Match match = Regex.Match(Html, @"<h2 class=""exceptionMessage"">(.*?)</h2>", RegexOptions.Singleline);
                if (!match.Success)
                    match = Regex.Match(Html, @"<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                return WebUtility.HtmlDecode(match.Groups[1].Value).Trim();
            }
        }

        /// <summary>The page's address relative to the site, e.g. "licence.aspx".</summary>
        public string Path => Url.AbsolutePath.TrimStart('/');

        /// <summary>The page's text as a reader sees it: no markup, scripts or styles; spaces run together.</summary>
        public string Text
        {
            get
            {
                string html = Regex.Replace(Html, @"<(script|style)\b.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", " ")), @"\s+", " ");
            }
        }

        /// <summary>The text of the element with this id (a label's span).</summary>
        public string TextOf(string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);
        }

        /// <summary>The address of the link that shows this text (a list row's link).</summary>
        public string Link(string text)
        {
            return WebUtility.HtmlDecode(Regex.Match(Html, "href=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</a>").Groups[1].Value);
        }

        /// <summary>Attributes of the input, select or textarea with this name, or null.</summary>
        public Dictionary<string, string> Control(string name)
        {
            return Controls().FirstOrDefault(c => c.TryGetValue("name", out string n) && n == name);
        }

        /// <summary>The fields a browser sends with the form (no buttons).</summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match match in Tag.Matches(Html))
            {
                Dictionary<string, string> a = Attributes(match.Groups[2].Value);
                if (!a.TryGetValue("name", out string name) || a.ContainsKey("disabled"))
                    continue;
                string kind = match.Groups[1].Value.ToLowerInvariant();
                string type = a.TryGetValue("type", out string t) ? t.ToLowerInvariant() : "text";
                if (kind == "input")
                {
                    if (type == "submit" || type == "button" || type == "image" || type == "reset" || type == "file")
                        continue;
                    if ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked"))
                        continue;
                    fields[name] = a.TryGetValue("value", out string value) ? value : (type == "checkbox" ? "on" : "");
                }
                else if (kind == "select")
                {
                    // A select with no options, or a multiple one with none selected, sends nothing, as a browser does.
                    string selected = SelectedOption(match.Index + match.Length, a.ContainsKey("multiple"));
                    if (selected != null)
                        fields[name] = selected;
                }
                else if (kind == "textarea")
                {
                    int end = Html.IndexOf("</textarea>", match.Index, StringComparison.OrdinalIgnoreCase);
                    fields[name] = WebUtility.HtmlDecode(Html.Substring(match.Index + match.Length, end - match.Index - match.Length)).TrimStart('\r', '\n');
                }
            }
            return fields;
        }

        /// <summary>Submit buttons: name and text.</summary>
        public Dictionary<string, string> Buttons()
        {
            return Controls()
                .Where(c => c.TryGetValue("type", out string t) && t.Equals("submit", StringComparison.OrdinalIgnoreCase) && c.ContainsKey("name"))
                .GroupBy(c => c["name"])
                .ToDictionary(g => g.Key, g => g.First().TryGetValue("value", out string v) ? v : "");
        }

        /// <summary>The action of the page's form.</summary>
        public string FormAction()
        {
            foreach (Match match in Tag.Matches(Html))
                if (match.Groups[1].Value.Equals("form", StringComparison.OrdinalIgnoreCase))
                    return Attributes(match.Groups[2].Value).TryGetValue("action", out string action) ? action : "";
            return "";
        }

        private IEnumerable<Dictionary<string, string>> Controls()
        {
            return Tag.Matches(Html).Cast<Match>()
                .Where(m => !m.Groups[1].Value.Equals("form", StringComparison.OrdinalIgnoreCase))
                .Select(m => Attributes(m.Groups[2].Value));
        }

        // The selected option of the select that starts at this point (else its first, unless multiple).
        private string SelectedOption(int start, bool multiple)
        {
            int end = Html.IndexOf("</select>", start, StringComparison.OrdinalIgnoreCase);
            string first = null;
            foreach (Match match in Option.Matches(Html.Substring(start, end < 0 ? Html.Length - start : end - start)))
            {
                Dictionary<string, string> a = Attributes(match.Groups[1].Value);
                string value = a.TryGetValue("value", out string v) ? v : OptionText(start + match.Index + match.Length);
                if (a.ContainsKey("selected"))
                    return value;
                first ??= value;
            }
            return multiple ? null : first;
        }

        private string OptionText(int start)
        {
            int end = Html.IndexOf('<', start);
            return WebUtility.HtmlDecode(Html.Substring(start, end - start)).Trim();
        }

        private static Dictionary<string, string> Attributes(string text)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match match in Attribute.Matches(text))
            {
                string value = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
                attributes[match.Groups[1].Value] = WebUtility.HtmlDecode(value);
            }
            // Attributes without a value (selected, checked, disabled).
            foreach (Match match in Regex.Matches(Attribute.Replace(text, " "), @"\b(selected|checked|disabled)\b", RegexOptions.IgnoreCase))
                attributes[match.Groups[1].Value] = "";
            return attributes;
        }
    }
}
