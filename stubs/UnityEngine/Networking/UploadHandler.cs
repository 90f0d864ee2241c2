// Stand-in for UnityEngine.Networking.UploadHandler and UploadHandlerRaw (the request body).
using System;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        private string m_ContentType = "application/octet-stream";
        private volatile float m_Progress;

        internal UploadHandler()
        {
        }

        public byte[] data
        {
            get { return GetData(); }
        }

        /// <summary>Sent as Content-Type unless the request sets that header itself.</summary>
        public string contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        internal void SetProgress(float value)
        {
            m_Progress = value;
        }

        protected virtual byte[] GetData()
        {
            return null;
        }

        /// <summary>
        /// Empty in this stub; Unity's Dispose frees the handler's native memory.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        private readonly byte[] m_Data;

        public UploadHandlerRaw(byte[] data)
        {
            m_Data = data ?? new byte[0];
        }

        protected override byte[] GetData()
        {
            return m_Data;
        }
    }
}
