// Stand-in for UnityEngine.Networking (UnityWebRequest, UnityWebRequestAsyncOperation, DownloadHandler): there is no network.
using System;

namespace UnityEngine.Networking
{
    /// <summary>A web request that always ends at once as a network error (the stand-in has no network).</summary>
    public class UnityWebRequest : IDisposable
    {
        readonly DownloadHandler m_Handler = new DownloadHandler();
        bool m_Sent;

        public UnityWebRequest(string url) { }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public DownloadHandler downloadHandler { get { return m_Handler; } }
        public bool isNetworkError { get { return m_Sent; } }
        public bool isHttpError { get { return false; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Sent = true;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            op.m_Progress = 1f;
            op.m_IsDone = true;
            return op;
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { }
    }

    /// <summary>What a request downloaded: nothing.</summary>
    public class DownloadHandler
    {
        internal DownloadHandler() { }
        public string text { get { return ""; } }
    }
}
