/*
 * Downloads files over HTTP straight to disk, with one shared request per local path. Add starts a
 * request or raises its reference count, Remove drops a reference and disposes the request at
 * zero, and Close ends every download. Bytes stream into path + ".download", and that file is
 * moved onto the real path only when the response completes without a write error, so a partial
 * download never appears under the final name.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.Networking;

namespace Bim
{
    namespace Terrain
    {
        public class TerrainDownload
        {
            /// <summary>
            /// Writes response chunks to a temp file instead of keeping them in memory, which is
            /// why GetData returns null.
            /// </summary>
            public class DownloadHandlerFile : DownloadHandlerScript
            {
                /// <summary>
                /// When true, Close deletes the temp file of a failed or unfinished download; Add
                /// sets it.
                /// </summary>
                public bool removeFileOnAbort = false;

                private FileStream fileStream;
                bool error = false;
                bool success = false;
                string filePath;
                string localPath;

                int totalCount = 0;
                int currentCount = 0;

                int currentFlushCount = 0;
                /// <summary>
                /// Flush threshold of 1 MiB.
                /// </summary>
                int totalFlushCount = 1024 * 1024;

                /// <summary>
                /// Both constructors open the temp file immediately, so each handler starts with
                /// either an open file or an error recorded.
                /// </summary>
                public DownloadHandlerFile(string path)
                    : base()
                {
                    localPath = path;
                    filePath = path + ".download";
                    Init();
                }

                public DownloadHandlerFile(string path, byte[] buffer)
                    : base(buffer)
                {
                    localPath = path;
                    filePath = path + ".download";
                    Init();
                }

                private void Init()
                {
                    // Creates missing folders so a first download into a new path can open its
                    // file.
                    if (Directory.Exists(Path.GetDirectoryName(filePath)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }

                    try
                    {
                        // Create truncates, so no bytes from an earlier longer file remain past
                        // the new data.
                        fileStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                    }
                    catch (System.Exception ex)
                    {
                        // With no stream, later writes throw and are refused, which makes the
                        // request fail.
                        error = true;
                        Debug.Log("Failed to Open File at Dir: " + filePath + " " + ex.Message);
                    }
                }

                protected override byte[] GetData() { return null; }

                /// <summary>
                /// Returns 0 until a content length arrives, or when the server sends none;
                /// otherwise it is bytes written over length, so 512 of 2048 gives 0.25.
                /// </summary>
                protected override float GetProgress()
                {
                    if (totalCount == 0)
                    {
                        return 0;
                    }
                    return 1.0f * currentCount / totalCount;
                }

                /// <summary>
                /// Returning false makes Unity abort the request. Only dataLength bytes are
                /// written, since the buffer may be larger than the chunk.
                /// </summary>
                protected override bool ReceiveData(byte[] byteFromServer, int dataLength)
                {
                    if (byteFromServer == null || byteFromServer.Length < 1)
                    {
                        Debug.Log("CustomWebRequest :: ReceiveData - received a null/empty buffer");
                        return false;
                    }

                    try
                    {
                        fileStream.Write(byteFromServer, 0, dataLength);
                        currentCount += dataLength;
                        currentFlushCount += dataLength;
                        // Flushes after more than 1 MiB since the last flush, bounding unflushed
                        // data; Close does the final flush.
                        if (currentFlushCount > totalFlushCount)
                        {
                            fileStream.Flush();
                            currentFlushCount = 0;
                        }
                    }
                    catch (System.Exception)
                    {
                        error = true;
                    }

                    if (error)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                /// <summary>
                /// A second call returns at once because the stream is already null.
                /// </summary>
                public void Close()
                {
                    if (fileStream == null)
                    {
                        return;
                    }
                    fileStream.Flush();
                    fileStream.Close();
                    fileStream = null;

                    // On failure or an early close, the temp file is removed when requested, and
                    // any delete error is ignored.
                    if (error || success == false)
                    {
                        try
                        {
                            if (removeFileOnAbort)
                            {
                                if (File.Exists(filePath))
                                {
                                    File.Delete(filePath);
                                }
                            }
                        } catch { }
                    }

                    // The old file is deleted first because File.Move throws when the target
                    // already exists.
                    if (error == false && success == true)
                    {
                        if (File.Exists(localPath))
                        {
                            File.Delete(localPath);
                        }
                        File.Move(filePath, localPath);
                    }
                }

                /// <summary>
                /// Called by Unity once all data has arrived; success is set before Close so the
                /// temp file is moved rather than deleted.
                /// </summary>
                protected override void CompleteContent()
                {
                    success = true;
                    Close();
                }

                /// <summary>
                /// Used only for progress.
                /// </summary>
                protected override void ReceiveContentLength(int contentLength)
                {
                    totalCount = contentLength;
                }
            }

            public enum DownloadType
            {
                Texture,
                HGT,
            }
            /// <summary>
            /// One download entry, shared by every caller that asked for the same local path.
            /// </summary>
            public class DownloadInfo
            {
                public string localPath;        // 本地路径
                public string remotePath;       // 远程路径
                public DownloadType type;
                public DownloadHandlerFile handler;
                public UnityWebRequest www; 
                public UnityWebRequestAsyncOperation async; 
                public int refCount;            // 引用计数

                /// <summary>
                /// Closes the handler first, so its file is finished or removed, then disposes the
                /// handler and the request.
                /// </summary>
                public void Close()
                {
                    handler.Close();
                    handler.Dispose();
                    www.Dispose();
                }
            }

            /// <summary>
            /// Keyed by local path, so two remote addresses for the same file share one entry.
            /// </summary>
            public Dictionary<string, DownloadInfo> hash = new Dictionary<string, DownloadInfo>();

            /// <summary>
            /// A repeat Add for a path returns the existing entry with its count raised and ignores
            /// the new type and remote path. Add twice and Remove once leaves a count of 1 and the
            /// download still running.
            /// </summary>
            public DownloadInfo Add(DownloadType type, string localPath, string remotePath)
            {
                if (hash.ContainsKey(localPath))
                {
                    DownloadInfo info = hash[localPath];
                    info.refCount++;
                    return info;
                }

                DownloadInfo newInfo = new DownloadInfo();
                newInfo.type = type;
                newInfo.localPath = localPath;
                newInfo.remotePath = remotePath;
                newInfo.refCount = 1;

                DownloadHandlerFile handler = new DownloadHandlerFile(localPath);
                handler.removeFileOnAbort = true;
                // No upload handler is passed, since the request is a plain GET.
                UnityWebRequest www = new UnityWebRequest(remotePath, "GET", handler, null);

                newInfo.www = www;
                newInfo.handler = handler;
                newInfo.async = www.SendWebRequest();

                hash[localPath] = newInfo;
                return newInfo;
            }

            /// <summary>
            /// Unknown paths are ignored. At zero the entry is closed and removed, so the next Add
            /// for that path starts a new request.
            /// </summary>
            public void Remove(string localPath)
            {
                if (hash.ContainsKey(localPath))
                {
                    DownloadInfo info = hash[localPath];
                    info.refCount--;
                    if (info.refCount == 0)
                    {
                        info.Close();
                        hash.Remove(localPath);
                    }
                }
            }
            /// <summary>
            /// Closes every entry whatever its count and empties the table.
            /// </summary>
            public void Close()
            {
                foreach (DownloadInfo info in hash.Values)
                {
                    info.Close();
                }
                hash.Clear();
            }
        }
    }
}
