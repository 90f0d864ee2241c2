/*
 * Reads elevation from one-degree HGT files of 1201 by 1201 big-endian 16-bit samples with no
 * header. GetFileName names the file from the point's south-west degree, and GetStream opens and
 * caches it, closing the earliest-opened stream when the cache grows too large. GetHGTValue reads
 * two diagonal samples and interpolates between them by distance. All reads share the static
 * HGT_BUFFER.
 */
using Bim;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Bim.Terrain;

namespace Bim.Terrain {
    /// <summary>
    /// 全球地形数据结构
    /// </summary>
    public class TerrainHGT_OLD {
        public const int HGT = 1201;
        public const int HGT_SIZE = 2;
        public const double HGT_STEP_X = 0.0008333333333333334;
        public const double HGT_STEP_Y = 0.0008333333333333334;
        public const double HGT_STEP = 0.00117851130197758;
        public static byte[] HGT_BUFFER = new byte[4];
        public const int MAX_FILE_COUNT = 10;
        /// <summary>
        /// Open streams keyed by file name; queue keeps the open order used for eviction.
        /// </summary>
        public Dictionary<string, Stream> list = new Dictionary<string, Stream>();
        public Queue<string> queue = new Queue<string>();

        public string GetFileName(double lon, double lat) {
            int lonVal = (int)Math.Floor(lon);
            int latVal = (int)Math.Floor(lat);
            string lonStr = Math.Abs(lonVal).ToString("D3");
            string latStr = Math.Abs(latVal).ToString("D2");

            return string.Format("{0}{1}{2}{3}.hgt", latVal < 0 ? "S" : "N", latStr, lonVal < 0 ? "W" : "E", lonStr);
        }

        /// <summary>
        /// Returns null when the file is missing or can't be opened. Once more than MAX_FILE_COUNT
        /// streams are open, the earliest-opened one is closed.
        /// </summary>
        private Stream GetStream(string filename) {
            if (list.ContainsKey(filename)) {
                return list[filename];
            }

            string path = TerrainConfig.RootHGT + filename;

            if (!File.Exists(path)) {
                return null;
            }

            FileStream fs;

            try {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            } catch {
                return null;
            }

            if (list.Count > MAX_FILE_COUNT) {
                string restFilename = queue.Dequeue();
                list[restFilename].Close();
                list.Remove(restFilename);
            }

            queue.Enqueue(filename);
            list[filename] = fs;

            return fs;
        }

        public float GetHGTValue(double lon, double lat) {
            return GetHGTValue(GetFileName(lon, lat), lon, lat);
        }

        /// <summary>
        /// Returns 0 when the file can't be opened. Example: lon 85.5, lat 27.25 give val1 600 and
        /// val2 300. Row 300 from the south is file row 900, so index1 = 600*2 + 900*1201*2 =
        /// 2163000, and index2, one column east and one row north, is 2160600.
        /// </summary>
        public float GetHGTValue(string filename, double lon, double lat) {
            int lonVal = (int)Math.Floor(lon);
            int latVal = (int)Math.Floor(lat);

            int maxIndex = HGT - 1;

            //格子索引值（各自方向相对 (lonVal,latVal) 的下标）
            int val1 = (int)Math.Floor((lon - lonVal) * maxIndex);
            int val2 = (int)Math.Floor((lat - latVal) * maxIndex);

            int val3 = val1 + 1;
            int val4 = val2 + 1;

            int index1 = val1 * 2 + (maxIndex - val2) * HGT * 2;
            int index2 = val3 * 2 + (maxIndex - val4) * HGT * 2;

            // dis is the straight-line distance from the sample at val1, val2 divided by HGT_STEP;
            // Mathf.Lerp clamps it to 0..1.
            double offX = lon - (lonVal + val1 * HGT_STEP_X);
            double offY = lat - (latVal + val2 * HGT_STEP_Y);

            float dis = (float)(Math.Sqrt(offX * offX + offY * offY) / HGT_STEP);

            var fs = GetStream(filename);

            if (fs == null) {
                return 0;
            }

            fs.Position = index1;
            fs.Read(HGT_BUFFER, 0, 2);
            float h1 = ReadValue();

            fs.Position = index2;
            fs.Read(HGT_BUFFER, 0, 2);
            float h2 = ReadValue();

            float value = UnityEngine.Mathf.Lerp(h1, h2, dis);

            return value;
        }

        /// <summary>
        /// On little-endian machines the two bytes are swapped into HGT_BUFFER[2..3], since the
        /// file is read as big-endian.
        /// </summary>
        private float ReadValue() {
            int space = 0;
            if (BitConverter.IsLittleEndian) {
                int p = 0;
                for (int i = 1; i >= 0; i--) {
                    HGT_BUFFER[2 + p] = HGT_BUFFER[i];
                    p++;
                }

                space = 2;
            }

            short value = BitConverter.ToInt16(HGT_BUFFER, space);
            // A void (short.MinValue) is read as height 0.
            return value == short.MinValue ? 0 : value;
        }

        /// <summary>
        /// Closes every cached stream and empties the cache.
        /// </summary>
        public void Close() {
            foreach (var item in list.Values) {
                item.Close();
            }

            list.Clear();
            queue.Clear();
        }

    }
}
