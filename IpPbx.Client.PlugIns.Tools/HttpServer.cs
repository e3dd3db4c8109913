/*
 * Base class for an embedded web server. Start creates an HttpListener on Prefix and a background
 * thread that accepts requests and queues each one to the thread pool. There, HandleContext works
 * out the method name and calls the subclass's OnRequest, then always closes the response.
 * Subclasses get helpers to serve files from LocalFilesFolder, write HTML and parse query strings.
 * Port and RegisterHost are read at Start, while LocalFilesFolder is read on every request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace IpPbx.Client.PlugIns.Tools
{
    /// <summary>
    /// A small web server on HttpListener. It listens on http://{RegisterHost}:{Port}/{ApplicationName}/ and hands
    /// each request to <see cref="OnRequest"/> with the first path segment after the application name as "method".
    /// Exceptions of a request are passed to <see cref="OnRequestException"/> together with the open response.
    /// </summary>
    public abstract class HttpServer : IDisposable
    {
        /// <summary>
        /// Extension-to-MIME map for OnFileRequest, case-insensitive so ".PNG" matches; extensions
        /// not listed are sent as application/octet-stream.
        /// </summary>
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".htm", "text/html" }, { ".html", "text/html" }, { ".css", "text/css" }, { ".js", "application/javascript" },
            { ".png", "image/png" }, { ".gif", "image/gif" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" },
            { ".ico", "image/x-icon" }, { ".svg", "image/svg+xml" }, { ".xml", "text/xml" }, { ".txt", "text/plain" }
        };

        private HttpListener listener;
        private Thread listenerThread;
        private bool disposed;

        protected HttpServer()
        {
            RegisterHost = "localhost";
        }

        public event EventHandler<ExceptionEventArgs> OnRequestException;

        /// <summary>Folder the "files" requests are served from.</summary>
        public string LocalFilesFolder { get; set; }

        public int Port { get; set; }

        /// <summary>Host name of the listener prefix.</summary>
        public string RegisterHost { get; set; }

        /// <summary>First path segment(s) of every URL of this server.</summary>
        public abstract string ApplicationName { get; }

        public string Prefix
        {
            get { return string.Format("http://{0}:{1}/{2}/", RegisterHost, Port, ApplicationName); }
        }

        public bool IsRunning
        {
            get { return listener != null && listener.IsListening; }
        }

        public void Start()
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            // A second Start while already listening does nothing, so only one listener and one
            // accept thread run at a time.
            if (IsRunning) return;
            listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            Tracer.TraceInformation("HttpServer listening on {0}", Prefix);
            listenerThread = new Thread(Listen) { IsBackground = true, Name = "HttpServer " + ApplicationName };
            // The listener is passed as the thread's state instead of being read from the field,
            // so Stop setting the field to null does not affect a loop already running; the loop
            // ends when that listener stops.
            listenerThread.Start(listener);
        }

        public void Stop()
        {
            var l = listener;
            // The field is cleared before stopping, so IsRunning turns false at once and a later
            // Start builds a new listener.
            listener = null;
            if (l == null) return;
            try
            {
                l.Stop();
                l.Close();
            }
            catch (Exception ex)
            {
                Tracer.TraceExceptionAsWarning(ex, "HttpServer.Stop");
            }
        }

        private void Listen(object state)
        {
            var l = (HttpListener)state;
            while (l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives; stopping or closing the listener
                    // makes it throw, which ends the loop.
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    break; // listener stopped
                }
                ThreadPool.QueueUserWorkItem(HandleContext, context);
            }
        }

        private void HandleContext(object state)
        {
            var context = (HttpListenerContext)state;
            var response = context.Response;
            try
            {
                // E.g. "/contacts/search/x" with application "contacts" gives the method "search".
                var method = GetMethod(context.Request.Url.AbsolutePath);
                OnRequest(method, context.Request, response);
            }
            catch (Exception ex)
            {
                Tracer.TraceExceptionAsWarning(ex, "HttpServer request {0}", context.Request.Url);
                var handler = OnRequestException;
                if (handler != null)
                {
                    handler(this, new ExceptionEventArgs(ex, response));
                }
                else
                {
                    try { response.StatusCode = 500; } catch (Exception) { }
                }
            }
            finally
            {
                // Closing here sends the response in every case, so OnRequest need not close it;
                // errors from a client that has already gone are ignored.
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// The path below the application name, without leading slash; "" for the application root.
        /// </summary>
        protected string GetRelativePath(string absolutePath)
        {
            // The path is unescaped before matching, so "a%20b" becomes "a b". The application
            // name is matched case-insensitively as a prefix: "/Contacts/files/x.css" gives
            // "files/x.css", and a path not starting with the name is returned whole, minus its
            // leading slashes.
            var path = Uri.UnescapeDataString(absolutePath ?? string.Empty).TrimStart('/');
            var app = ApplicationName.Trim('/');
            if (path.StartsWith(app, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(app.Length);
            }
            return path.TrimStart('/');
        }

        private string GetMethod(string absolutePath)
        {
            var rel = GetRelativePath(absolutePath);
            var slash = rel.IndexOf('/');
            // Only the first segment is the method; with no slash, the whole relative path is the
            // method, and the application root gives "".
            return slash < 0 ? rel : rel.Substring(0, slash);
        }

        protected abstract void OnRequest(string method, HttpListenerRequest request, HttpListenerResponse response);

        /// <summary>
        /// True when the path is an existing file inside <see cref="LocalFilesFolder"/>.
        /// </summary>
        protected virtual bool IsAllowed(string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(LocalFilesFolder)) return false;
            // Both paths are made absolute so that ".." segments are resolved before the prefix
            // test, and the root gets exactly one trailing separator so a sibling folder
            // "Content2" does not match "Content".
            var root = Path.GetFullPath(LocalFilesFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.Ordinal) && File.Exists(full);
        }

        /// <summary>
        /// Serves a file: /{ApplicationName}/files/a/b.css is LocalFilesFolder/a/b.css. A file that is not allowed
        /// gets 404.
        /// </summary>
        protected void OnFileRequest(string absolutePath, HttpListenerResponse response)
        {
            var rel = GetRelativePath(absolutePath);
            var slash = rel.IndexOf('/');
            // Drops the first segment, e.g. "files/a/b.css" becomes "a/b.css"; a request for just
            // "files" leaves an empty path and gets a 404.
            rel = slash < 0 ? string.Empty : rel.Substring(slash + 1);
            var full = Path.Combine(LocalFilesFolder ?? string.Empty, rel.Replace('/', Path.DirectorySeparatorChar));
            if (rel.Length == 0 || !IsAllowed(full))
            {
                Tracer.TraceWarning("OnFileRequest > not allowed or not found: '{0}'", absolutePath);
                response.StatusCode = 404;
                return;
            }
            string contentType;
            if (!ContentTypes.TryGetValue(Path.GetExtension(full), out contentType))
            {
                contentType = "application/octet-stream";
            }
            // The whole file is read into memory first so that Content-Length can be set before
            // the body is written.
            var data = File.ReadAllBytes(full);
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        protected void CreateHtmlResponse(HttpListenerResponse response, string html)
        {
            // ContentLength64 counts UTF-8 bytes, not characters; a null html sends an empty page.
            var data = Encoding.UTF8.GetBytes(html ?? string.Empty);
            response.ContentType = "text/html; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Parses "a=1&amp;b=2" (a leading '?' is skipped). With unescape the names and values are URL-decoded
        /// ('+' is a space); without it they stay as sent. A missing name reads as null.
        /// </summary>
        protected NameValueCollection ParseQueryString(string query, bool unescape = true)
        {
            var result = new NameValueCollection();
            if (string.IsNullOrEmpty(query)) return result;
            if (query.StartsWith("?")) query = query.Substring(1);
            foreach (var pair in query.Split('&'))
            {
                // Empty pieces from "a=1&&b=2" or a trailing '&' are skipped. A piece without '='
                // is a name with value "", and a repeated name replaces the earlier value, so
                // "a=1&a=2" gives a=2.
                if (pair.Length == 0) continue;
                var eq = pair.IndexOf('=');
                var name = eq < 0 ? pair : pair.Substring(0, eq);
                var value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                if (unescape)
                {
                    name = ToolBox.UnescapePostDataString(name);
                    value = ToolBox.UnescapePostDataString(value);
                }
                result[name] = value;
            }
            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call does anything; a call with disposing false just marks the object
            // as disposed without stopping the listener.
            if (disposed) return;
            disposed = true;
            if (disposing)
            {
                Stop();
            }
        }
    }
}
