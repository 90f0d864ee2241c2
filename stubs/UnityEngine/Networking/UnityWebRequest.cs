// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, plus file:// URLs and plain file paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The transfer runs on a background task once SendWebRequest is called; the main thread
    /// sees it through isDone (or by yielding the returned operation in a coroutine). Download
    /// handler callbacks run on that background task, one after another.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";

        private static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            AllowAutoRedirect = true,
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
        })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();
        private Dictionary<string, string> m_ResponseHeaders;
        private string m_Url;
        private string m_Method = kHttpVerbGET;
        private DownloadHandler m_DownloadHandler;
        private UploadHandler m_UploadHandler;
        private CancellationTokenSource m_Cancel;
        private UnityWebRequestAsyncOperation m_Operation;
        private volatile bool m_IsDone;
        private volatile bool m_Aborted;
        private bool m_Sent;
        private bool m_Disposed;
        private long m_ResponseCode;
        private string m_Error;
        private Result m_Result = Result.InProgress;
        private long m_DownloadedBytes;
        private long m_ContentLength = -1;

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            m_Url = url;
            this.method = method;
            m_DownloadHandler = downloadHandler;
            m_UploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public string method
        {
            get { return m_Method; }
            set
            {
                CheckNotSent();
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("a request needs a method (GET, POST ...)");
                }
                m_Method = value.ToUpperInvariant();
            }
        }

        public DownloadHandler downloadHandler
        {
            get { return m_DownloadHandler; }
            set { CheckNotSent(); m_DownloadHandler = value; }
        }

        public UploadHandler uploadHandler
        {
            get { return m_UploadHandler; }
            set { CheckNotSent(); m_UploadHandler = value; }
        }

        /// <summary>Seconds before the request gives up; 0 means no limit.</summary>
        public int timeout { get; set; }

        public bool disposeDownloadHandlerOnDispose { get; set; } = true;

        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public Result result
        {
            get { lock (m_Lock) { return m_Result; } }
        }

        /// <summary>The server could not be reached, the transfer broke off, timed out or was aborted.</summary>
        public bool isNetworkError
        {
            get { Result r = result; return r == Result.ConnectionError || r == Result.DataProcessingError; }
        }

        /// <summary>The server answered with a status code of 400 or more.</summary>
        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public string error
        {
            get { lock (m_Lock) { return m_Error; } }
        }

        public long responseCode
        {
            get { lock (m_Lock) { return m_ResponseCode; } }
        }

        public float downloadProgress
        {
            get
            {
                if (!m_Sent)
                {
                    return -1f;
                }
                if (m_IsDone)
                {
                    return 1f;
                }
                long length = Interlocked.Read(ref m_ContentLength);
                if (length <= 0)
                {
                    return 0f;
                }
                return Mathf.Clamp01((float)Interlocked.Read(ref m_DownloadedBytes) / length);
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            CheckNotSent();
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("a request header needs a name");
            }
            // A null value is stored as an empty string in this stub, unlike Unity, which throws
            // an ArgumentException for a null header value.
            m_RequestHeaders[name] = value ?? "";
        }

        /// <summary>Starts the transfer; yield the operation in a coroutine to wait for it.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(nameof(UnityWebRequest));
            }
            if (m_Sent)
            {
                throw new InvalidOperationException("this request went out already; make a new one to send again");
            }
            if (string.IsNullOrEmpty(m_Url))
            {
                throw new InvalidOperationException("the request has no address");
            }
            m_Sent = true;
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0)
            {
                m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            m_Operation = new UnityWebRequestAsyncOperation(this);
            CancellationToken token = m_Cancel.Token;
            Task.Run(() => Transfer(token));
            return m_Operation;
        }

        [Obsolete("Use SendWebRequest.")]
        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>Stops a running transfer: the request ends with a network error "Request aborted".</summary>
        public void Abort()
        {
            if (!m_Sent || m_IsDone)
            {
                return;
            }
            m_Aborted = true;
            m_Cancel.Cancel();
        }

        public void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            m_Disposed = true;
            Abort();
            if (disposeDownloadHandlerOnDispose && m_DownloadHandler != null)
            {
                m_DownloadHandler.Dispose();
            }
            if (disposeUploadHandlerOnDispose && m_UploadHandler != null)
            {
                m_UploadHandler.Dispose();
            }
        }

        private void CheckNotSent()
        {
            if (m_Sent)
            {
                throw new InvalidOperationException("this request went out already; it can no longer be changed");
            }
        }

        // ---------------- the transfer (background task) ----------------

        private async Task Transfer(CancellationToken token)
        {
            try
            {
                string localPath = LocalPath(m_Url);
                if (localPath != null)
                {
                    ReadFile(localPath, token);
                }
                else
                {
                    await SendHttp(token);
                }
            }
            catch (OperationCanceledException)
            {
                Fail(m_Aborted ? "Request aborted" : "Request timeout");
            }
            catch (HttpRequestException ex)
            {
                Fail("Cannot connect to destination host (" + ex.Message + ")");
            }
            catch (IOException ex)
            {
                Fail(ex.Message);
            }
            catch (Exception ex)
            {
                Fail(ex.GetType().Name + ": " + ex.Message);
            }
            finally
            {
                if (m_UploadHandler != null)
                {
                    m_UploadHandler.SetProgress(1f);
                }
                m_IsDone = true;
            }
        }

        /// <summary>The file path for a file:// URL or a plain path; null for other schemes.</summary>
        private static string LocalPath(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                Uri u;
                if (Uri.TryCreate(url, UriKind.Absolute, out u) && u.IsFile)
                {
                    return u.LocalPath;
                }
                // Not a well-formed URL: take what follows "file://" as the path.
                string rest = url.Substring(5);
                return Uri.UnescapeDataString(rest.StartsWith("//") ? rest.Substring(2) : rest);
            }
            if (url.Contains("://"))
            {
                return null;
            }
            return url;
        }

        private void ReadFile(string path, CancellationToken token)
        {
            if (!File.Exists(path))
            {
                Fail("Cannot connect to destination host (file not found: " + path + ")");
                return;
            }
            if (m_Method == kHttpVerbPUT || m_Method == kHttpVerbPOST)
            {
                byte[] body = m_UploadHandler != null ? m_UploadHandler.data : new byte[0];
                File.WriteAllBytes(path, body ?? new byte[0]);
                Succeed(200);
                return;
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                lock (m_Lock)
                {
                    m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    m_ResponseHeaders["Content-Length"] = stream.Length.ToString();
                }
                Interlocked.Exchange(ref m_ContentLength, stream.Length);
                if (m_DownloadHandler != null)
                {
                    m_DownloadHandler.InvokeReceiveContentLength(stream.Length);
                }
                if (m_Method != kHttpVerbHEAD && !Receive(stream, token))
                {
                    return;
                }
            }
            if (m_DownloadHandler != null)
            {
                m_DownloadHandler.InvokeCompleteContent();
            }
            Succeed(200);
        }

        private async Task SendHttp(CancellationToken token)
        {
            using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(m_Method), m_Url))
            {
                string contentType = null;
                foreach (KeyValuePair<string, string> h in m_RequestHeaders)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        contentType = h.Value;
                    }
                    else if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        Debug.LogWarning("UnityWebRequest: header " + h.Key + " is not sent");
                    }
                }
                byte[] body = m_UploadHandler != null ? m_UploadHandler.data : null;
                if (body != null || m_Method == kHttpVerbPOST || m_Method == kHttpVerbPUT)
                {
                    message.Content = new ByteArrayContent(body ?? new byte[0]);
                    if (contentType == null && m_UploadHandler != null)
                    {
                        contentType = m_UploadHandler.contentType;
                    }
                    if (contentType != null)
                    {
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                }

                using (HttpResponseMessage response = await s_Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    if (m_UploadHandler != null)
                    {
                        m_UploadHandler.SetProgress(1f);
                    }
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    AddHeaders(headers, response.Headers);
                    AddHeaders(headers, response.Content.Headers);
                    int status = (int)response.StatusCode;
                    lock (m_Lock)
                    {
                        m_ResponseHeaders = headers;
                        m_ResponseCode = status;
                    }
                    long? length = response.Content.Headers.ContentLength;
                    if (length.HasValue)
                    {
                        Interlocked.Exchange(ref m_ContentLength, length.Value);
                        if (m_DownloadHandler != null)
                        {
                            m_DownloadHandler.InvokeReceiveContentLength(length.Value);
                        }
                    }
                    using (Stream stream = await response.Content.ReadAsStreamAsync(token))
                    {
                        if (!Receive(stream, token))
                        {
                            return;
                        }
                    }
                    if (m_DownloadHandler != null)
                    {
                        m_DownloadHandler.InvokeCompleteContent();
                    }
                    if (status >= 400)
                    {
                        lock (m_Lock)
                        {
                            m_Result = Result.ProtocolError;
                            m_Error = "HTTP/" + response.Version.ToString(2) + " " + status + " " + response.ReasonPhrase;
                        }
                    }
                    else
                    {
                        Succeed(status);
                    }
                }
            }
        }

        private static void AddHeaders(Dictionary<string, string> into, HttpHeaders headers)
        {
            foreach (KeyValuePair<string, IEnumerable<string>> h in headers)
            {
                into[h.Key] = string.Join(", ", h.Value);
            }
        }

        /// <summary>Feeds the body to the download handler; false when the handler refused data (the request is then failed).</summary>
        private bool Receive(Stream stream, CancellationToken token)
        {
            DownloadHandlerScript script = m_DownloadHandler as DownloadHandlerScript;
            byte[] buffer = script != null && script.preallocatedBuffer != null ? script.preallocatedBuffer : new byte[64 * 1024];
            while (true)
            {
                token.ThrowIfCancellationRequested();
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0)
                {
                    return true;
                }
                Interlocked.Add(ref m_DownloadedBytes, n);
                if (m_DownloadHandler == null)
                {
                    continue;
                }
                // A handler without a preallocated buffer gets its own copy of the chunk.
                byte[] chunk = buffer;
                if (buffer != (script != null ? script.preallocatedBuffer : null))
                {
                    chunk = new byte[n];
                    Buffer.BlockCopy(buffer, 0, chunk, 0, n);
                }
                // This call runs on the background task in this stub, unlike Unity, which calls a
                // script download handler's data callbacks on the main thread.
                if (!m_DownloadHandler.InvokeReceiveData(chunk, n))
                {
                    Fail("Request aborted: the download handler refused data");
                    return false;
                }
            }
        }

        private void Succeed(long status)
        {
            lock (m_Lock)
            {
                m_ResponseCode = status;
                m_Result = Result.Success;
                m_Error = null;
            }
        }

        private void Fail(string message)
        {
            lock (m_Lock)
            {
                if (m_Result != Result.InProgress)
                {
                    return;
                }
                m_Result = Result.ConnectionError;
                m_Error = message;
            }
            if (m_DownloadHandler != null)
            {
                try
                {
                    m_DownloadHandler.OnTransferFailed();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }

    /// <summary>The operation SendWebRequest returns; it is done when the request is.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_Request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            m_Request = request;
        }

        /// <summary>Polled by the coroutine loop on the main thread, which also raises completed there.</summary>
        public override bool isDone
        {
            get
            {
                if (m_Request.isDone && !m_IsDone)
                {
                    Complete();
                }
                return m_Request.isDone;
            }
        }

        public override float progress
        {
            get { return m_Request.isDone ? 1f : Mathf.Max(0f, m_Request.downloadProgress); }
        }
    }
}
