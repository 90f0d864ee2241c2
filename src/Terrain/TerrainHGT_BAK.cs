/*
 * Reads elevation from tile files in one of two fixed layouts, chosen in the constructor. HGT_90m
 * has 1201 samples per side over one degree, big-endian and no header; ASTGTM2_30m has 901 over a
 * quarter degree, little-endian with a 32-byte header. GetFileName builds the tile name from the
 * point, GetStream opens and caches the file and reads its header bounds, and GetHGTValue reads
 * four neighbouring 16-bit samples and blends them bilinearly. Open streams are held in list with
 * first-in eviction through queue, and all reads go through the static BUFEER.
 */
using Bim;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Bim.Terrain;

namespace Bim.Terrain {
    /// <summary>
    /// 全球地形数据结构
    /// </summary>
    public class TerrainHGT_BAK {
        /// <summary>
        /// Each value selects the size, header and byte-order settings that the constructor
        /// applies.
        /// </summary>
        public enum DataType {
            HGT_90m,
            ASTGTM2_30m,
        }

        /// <summary>
        /// An open tile plus its header bounds, stored in info in the order left, right, bottom,
        /// top.
        /// </summary>
        public class StreamInfo {
            public FileStream stream;
            public double[] info;
            public double left { get { return info[0]; } }
            public double right { get { return info[1]; } }
            public double bottom { get { return info[2]; } }
            public double top { get { return info[3]; } }
        }

        static byte[] BUFEER = new byte[64];
        /// <summary>
        /// No-data marker; GetHGTValue also treats short.MinValue as a void.
        /// </summary>
        static short INVALID = short.MaxValue;

        public DataType dataType;

        /// <summary>
        /// These defaults match ASTGTM2_30m, and the constructor overwrites them for either type.
        /// </summary>
        public int size = 901;
        public int valueSize = 2;
        public int metaSize = 32;
        public bool isLittleEndian;

        /// <summary>
        /// Degrees spanned by one file; stepX and stepY are the degrees between neighbouring
        /// samples.
        /// </summary>
        public double stepValue = 0.25;
        private double stepX;
        private double stepY;

        public int maxFileCount = 10;

        public Dictionary<string, StreamInfo> list = new Dictionary<string, StreamInfo>();
        public Queue<string> queue = new Queue<string>();

        public TerrainHGT_BAK(DataType type) {
            this.dataType = type;
            switch (type) {
                case DataType.HGT_90m:
                    this.size = 1201;
                    this.valueSize = 2;
                    this.metaSize = 0;
                    this.isLittleEndian = false;
                    this.stepValue = 1;
                    break;
                case DataType.ASTGTM2_30m:
                    this.size = 901;
                    this.valueSize = 2;
                    this.metaSize = 32;
                    this.isLittleEndian = true;
                    this.stepValue = 0.25;
                    break;
            }

            // Example: HGT_90m gives 1/1200 degree per sample, and ASTGTM2_30m gives 0.25/900.
            this.stepX = this.stepValue * 1.0 / (size - 1);
            this.stepY = this.stepValue * 1.0 / (size - 1);
        }

        /// <summary>
        /// Types not listed fall back to the .dat naming.
        /// </summary>
        public string GetFileName(double lon, double lat) {
            string filename = null;

            switch (dataType) {
                case DataType.HGT_90m:
                    filename = GetFileNameHGT(lon, lat);
                    break;
                case DataType.ASTGTM2_30m:
                    filename = GetFileNameDat(lon, lat);
                    break;
                default:
                    filename = GetFileNameDat(lon, lat);
                    break;
            }

            return filename;
        }

        /// <summary>
        /// 计算地形文件名：N27E085histgt.dat
        /// </summary>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        /// <returns></returns>
        public string GetFileNameDat(double lon, double lat) {
            // Floor gives the south-west degree, so the remainder stays in [0, 1).
            int lonVal = (int)Math.Floor(lon);
            int latVal = (int)Math.Floor(lat);

            // The letters name the quarter degree inside each whole degree. Example: lon 85.3 and
            // lat 27.6 give N, 27, c (remainder 0.6), E, 085, b (remainder 0.3), so the name is
            // N27cE085b.dat.
            double lonRem = lon - lonVal;
            double latRem = lat - latVal;

            StringBuilder sb = new StringBuilder();
            sb.Append(GetLatName(lat));
            sb.Append(Math.Abs(latVal).ToString("D2"));
            sb.Append(GetTileNameIndex(latRem));
            sb.Append(GetLonName(lon));
            sb.Append(Math.Abs(lonVal).ToString("D3"));
            sb.Append(GetTileNameIndex(lonRem));
            sb.Append(".dat");
            return sb.ToString();
        }

        public string GetFileNameHGT(double lon, double lat) {
            int lonVal = (int)Math.Floor(lon);
            int latVal = (int)Math.Floor(lat);

            // Example: lon -0.5 and lat 27.6 floor to -1 and 27, giving N27W001.hgt.
            string lonStr = Math.Abs(lonVal).ToString("D3");
            string latStr = Math.Abs(latVal).ToString("D2");

            // N/S and E/W with unsigned degrees of the south-west corner.
            return string.Format("{0}{1}{2}{3}.hgt", GetLatName(lat), latStr, GetLonName(lon), lonStr);
        }

        /// <summary>
        /// Tests the sign of the raw value, so 0 counts as east; GetLatName does the same for
        /// north.
        /// </summary>
        public char GetLonName(double val) {
            if (val < 0) {
                return 'W';
            }

            return 'E';
        }

        public char GetLatName(double val) {
            if (val < 0) {
                return 'S';
            }

            return 'N';
        }

        /// <summary>
        /// Splits [0, 1) into count equal parts and returns 'a' for the first part, 'b' for the
        /// next and so on. A value outside [0, 1) gives '\0'.
        /// </summary>
        public char GetTileNameIndex(double val, int count = 4) {
            char id = 'a';

            for (int i = 0; i < count; i++) {
                double start = 1.0 * i / count;
                double end = 1.0 * (i + 1) / count;

                if (val >= start && val < end) {
                    return id;
                }

                id++;
            }

            return '\0';
        }

        /// <summary>
        /// Returns the cached entry, or opens the file, reads four doubles from its start as the
        /// bounds and rewinds. HGT files have no header, so these four values come from sample
        /// data, and GetHGTValue ignores them for that layout. Returns null if the file is missing
        /// or opening or reading throws. Eviction goes by open order and starts once more than
        /// maxFileCount entries are cached.
        /// </summary>
        private StreamInfo GetStream(string filename) {
            if (list.ContainsKey(filename)) {
                return list[filename];
            }

            string path = TerrainConfig.RootHGT + filename;

            if (!File.Exists(path)) {
                return null;
            }

            StreamInfo stmInfo = null;
            FileStream fs = null;

            try {
                stmInfo = new StreamInfo();
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                stmInfo.stream = fs;

                //初始化边界
                double[] info = new double[4];
                stmInfo.info = info;
                fs.Position = 0;

                for (int i = 0; i < 4; i++) {
                    fs.Read(BUFEER, 0, 8);
                    info[i] = ReadDouble();
                }

                fs.Position = 0;
            } catch {
                if (fs != null) fs.Close();
                return null;
            }

            if (list.Count > maxFileCount) {
                string restFilename = queue.Dequeue();
                list[restFilename].stream.Close();
                list.Remove(restFilename);
            }

            queue.Enqueue(filename);
            list[filename] = stmInfo;

            return stmInfo;
        }

        /// <summary>
        /// Chooses the tile by name from the point; a missing tile yields 0.
        /// </summary>
        public float GetHGTValue(double lon, double lat) {
            return GetHGTValue(GetFileName(lon, lat), lon, lat);
        }

        /// <summary>
        /// Returns 0 when the file can't be opened, the same value as sea level.
        /// </summary>
        public float GetHGTValue(string filename, double lon, double lat) {
            StreamInfo info = GetStream(filename);

            if (info == null) {
                return 0;
            }

            FileStream fs = info.stream;
            fs.Position = 0;

            double lonLeft, lonRight, latBottom, latTop;

            // Without a header, the bounds are the whole degree that holds the point.
            if (metaSize == 0) {
                lonLeft = Math.Floor(lon);
                lonRight = lonLeft + 1;

                latBottom = Math.Floor(lat);
                latTop = latBottom + 1;
            } else {
                lonLeft = info.left;
                lonRight = info.right;

                latBottom = info.bottom;
                latTop = info.top;
            }

            // Grid indices count from the west edge and from the top row, since rows run north to
            // south. Example: HGT_90m at lon 85.5, lat 27.25 gives valX 600 and valY
            // (28-27.25)*1200 = 900, so fileOffset1 = 600*2 + 900*1201*2 = 2163000.
            int indexSize = size - 1;

            //格子索引序号
            int valX = (int)Math.Floor((lon - lonLeft) / (lonRight - lonLeft) * indexSize);
            int valY = (int)Math.Floor((latTop - lat) / (latTop - latBottom) * indexSize);
            int valX2 = valX + 1;
            int valY2 = valY + 1;

            //本地的偏移量（左下角点）
            int fileOffset1 = valX * valueSize + valY * size * valueSize;
            //左上角点
            int fileOffset2 = valX * valueSize + valY2 * size * valueSize;
            //右下角点
            int fileOffset3 = valX2 * valueSize + valY * size * valueSize;
            //右上角点
            int fileOffset4 = valX2 * valueSize + valY2 * size * valueSize;

            //真实偏移量
            float offsetX = (float)((lon - (lonLeft + valX * stepX)) / stepX);
            float offsetY = (float)((latTop - valY * stepY - lat) / stepY);

            //当前点
            fs.Position = fileOffset1 + metaSize;
            fs.Read(BUFEER, 0, valueSize);
            // ReadInt16 always decodes two bytes, so this layout depends on valueSize being 2.
            float val1 = ReadInt16();

            if (val1 == INVALID || val1 == short.MinValue) {
                val1 = 0;
            }

            //左上点
            fs.Position = fileOffset2 + metaSize;
            fs.Read(BUFEER, 0, valueSize);
            float val2 = ReadInt16();

            if (val2 == INVALID || val2 == short.MinValue) {
                val2 = 0;
            }

            //右下点
            fs.Position = fileOffset3 + metaSize;
            fs.Read(BUFEER, 0, valueSize);
            float val3 = ReadInt16();

            if (val3 == INVALID || val3 == short.MinValue) {
                val3 = 0;
            }

            //右上点
            fs.Position = fileOffset4 + metaSize;
            fs.Read(BUFEER, 0, valueSize);
            float val4 = ReadInt16();

            if (val4 == INVALID || val4 == short.MinValue) {
                val4 = 0;
            }

            // Blends along x on rows valY and valY+1, then between those two results along y;
            // Mathf.Lerp clamps t to 0..1.
            float left = Mathf.Lerp(val1, val3, offsetX);
            float right = Mathf.Lerp(val2, val4, offsetX);
            var result = Mathf.Lerp(left, right, offsetY);

            return result;
        }

        /// <summary>
        /// When the file and machine byte orders differ, the two bytes are copied in reverse into
        /// BUFEER[2..3] and decoded from there. ReadDouble does the same with eight bytes at
        /// BUFEER[8..15].
        /// </summary>
        private float ReadInt16() {
            int space = 0;
            int size = 2;

            if (isLittleEndian != BitConverter.IsLittleEndian) {
                int p = 0;
                for (int i = size - 1; i >= 0; i--) {
                    BUFEER[size + p] = BUFEER[i];
                    p++;
                }

                space = size;
            }

            return BitConverter.ToInt16(BUFEER, space);
        }

        private double ReadDouble() {
            int space = 0;
            int size = 8;

            if (isLittleEndian != BitConverter.IsLittleEndian) {
                int p = 0;
                for (int i = size - 1; i >= 0; i--) {
                    BUFEER[size + p] = BUFEER[i];
                    p++;
                }

                space = size;
            }

            return BitConverter.ToDouble(BUFEER, space);
        }

        /// <summary>
        /// Closes all cached streams and empties the cache; the type settings stay.
        /// </summary>
        public void Close() {
            foreach (var item in list.Values) {
                item.stream.Close();
            }

            list.Clear();
            queue.Clear();
        }

    }
}
