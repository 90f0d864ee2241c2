/*
 * Samples elevation from tiled raster files listed in a remote XML index. LoadConfig downloads
 * info.xml as a Unity coroutine, and ReadXml fills infoList with one TerrainInfo per entry,
 * grouped by data type. GetTerrain then picks the entries whose bounds hold a point. GetIDInfo
 * turns the point into a pixel and a tile origin, GetFileName names that tile, and GetHGTValue
 * reads the four samples around the point and blends them bilinearly. Open tile streams are cached
 * in list and queue, and all reads share the static BUFEER, so lookups must run one at a time.
 */
using Bim;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Bim.Terrain {
    public class TerrainHGT {
        /// <summary>
        /// Shared scratch buffer. The first bytes hold the raw value read from file, and when the
        /// byte order must be swapped the reversed copy goes right after it, so 64 bytes covers an
        /// 8-byte sample twice over.
        /// </summary>
        static byte[] BUFEER = new byte[64];

        /// <summary>
        /// LoadConfig sets this true when it finishes, whether or not it succeeded; isError tells
        /// which.
        /// </summary>
        public bool isInit;
        public bool isError;

        /// <summary>
        /// Maps lon/lat linearly between the info's bounds onto pixel indices, then rounds each
        /// index down to the start of its tile. Example: left 100, right 110, width 1001 and lon
        /// 105 give valX (5/10)*1000 = 500, and with resolution 256 the tile origin idX is 256.
        /// Returns {valX, valY, idX, idY}, the layout that GetFileName and GetHGTValue index into.
        /// </summary>
        public int[] GetIDInfo(double lon, double lat, TerrainInfo info) {
            //计算像素
            int valX = (int)((lon - info.left) / (info.right - info.left) * (info.width - 1));
            // Y grows southward, so a lat equal to top gives row 0.
            int valY = (int)((info.top - lat) / (info.top - info.bottom) * (info.height - 1));

            //切片段序号
            int idX = valX / info.resolution * info.resolution;
            int idY = valY / info.resolution * info.resolution;

            return new int[] { valX, valY, idX, idY };
        }

        public string GetFileName(int[] ids, TerrainInfo info) {
            // The path is relative to TerrainConfig.RootHGT in the form type/name/idX-idY.dat, so
            // a tile origin of 256, 512 ends in 256-512.dat.
            return string.Format("{0}/{1}/{2}-{3}.dat",info.type.ToString(),info.name,ids[2],ids[3]);
        }

        public string GetFileName(double lon, double lat, TerrainInfo info) {
            return GetFileName(GetIDInfo(lon, lat, info),info);
        }

        /// <summary>
        /// Returns false, with result left at 0, when the tile can't be opened or any of the four
        /// samples is a no-data value or of an unsupported type. idInfo drives the file addressing
        /// and lon/lat only the fraction inside the cell, so the two must describe the same point.
        /// </summary>
        public bool GetHGTValue(string filename, double lon, double lat, int[] idInfo, TerrainInfo info,out float result) {
            result = 0;
            var inputStream = GetStream(filename);
            if (inputStream == null) return false; 
            
            //起始位置
            int valX = idInfo[0];
            int valY = idInfo[1];
            //切片段序号
            int idX = idInfo[2];
            int idY = idInfo[3];

            //切片偏移
            int offsetX = valX - idX;
            // Offsets inside a tile run from 0 to resolution-1. The +1 neighbours therefore reach
            // at most index resolution, which exists because each tile row stores size =
            // resolution + 1 samples.
            int offsetY = valY - idY;

            //切片中的另一个点，四周的四个点
            int offsetX2 = offsetX + 1;
            int offsetY2 = offsetY + 1;

            int numberSize = GetNumberSize(info.numberType);

            //文件偏移
            int fileOffset1 = offsetX * numberSize + offsetY * info.size * numberSize;
            int fileOffset2 = offsetX * numberSize + offsetY2 * info.size * numberSize;
            int fileOffset3 = offsetX2 * numberSize + offsetY * info.size * numberSize;
            int fileOffset4 = offsetX2 * numberSize + offsetY2 * info.size * numberSize;

            //经纬度跨度
            double x, x2,y,y2;
            // The corners of the current pixel and of its diagonal neighbour come from the
            // geotransform, so leftX and leftY are the point's fractions across the cell in each
            // direction.
            info.GetLonLat(valX, valY, out x, out y);
            info.GetLonLat(valX+1, valY+1, out x2, out y2);

            float leftX = (float)((lon - x) / (x2 - x));
            // Latitude falls as rows increase, hence y - lat divided by y - y2.
            float leftY = (float)((y - lat) / (y - y2));

            //当前点（左下）
            inputStream.Position = fileOffset1;
            inputStream.Read(BUFEER, 0, numberSize);

            float val1;
            if (!ReadValue(info.numberType, numberSize, out val1)) {
                return false;
            }

            //左上点
            inputStream.Position = fileOffset2;
            inputStream.Read(BUFEER, 0, numberSize);

            float val2;
            if (!ReadValue(info.numberType, numberSize, out val2)) {
                return false;
            }

            //右下点
            inputStream.Position = fileOffset3;
            inputStream.Read(BUFEER, 0, numberSize);
            float val3;
            if (!ReadValue(info.numberType, numberSize, out val3)) {
                return false;
            }

            //右上点右上点
            inputStream.Position = fileOffset4;
            inputStream.Read(BUFEER, 0, numberSize);
            float val4;
            if (!ReadValue(info.numberType, numberSize, out val4)) {
                return false;
            }

            // Blends along x on row offsetY (val1, val3) and on row offsetY+1 (val2, val4), then
            // along y between those two results; Mathf.Lerp clamps t to 0..1.
            float right = Mathf.Lerp(val1, val3, leftX);
            float left = Mathf.Lerp(val2, val4, leftX);
            result = Mathf.Lerp(right, left, leftY);

            return true;
        }

        /// <summary>
        /// Returns the cached stream for a filename, or opens the file read-only under
        /// TerrainConfig.RootHGT. Returns null when the file is absent or can't be opened. Eviction
        /// follows open order, not use, and starts only once more than maxFileCount streams are
        /// cached, so with the default of 10 up to 11 stay open.
        /// </summary>
        private FileStream GetStream(string filename) {
            if (list.ContainsKey(filename)) {
                return list[filename];
            }

            string path = TerrainConfig.RootHGT + filename;

            if (!File.Exists(path)) {
                return null;
            }

            FileStream fs = null;
            try {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            } catch {
                if (fs != null) fs.Close();
                return null;
            }

            if (list.Count > maxFileCount) {
                string restFilename = queue.Dequeue();
                list[restFilename].Close();
                list.Remove(restFilename);
            }

            queue.Enqueue(filename);
            list[filename] = fs;

            return fs;
        }

        /// <summary>
        /// Returns every entry of the type whose inclusive bounds hold the point, so several may
        /// come back if entries overlap. The list is empty when the type was never loaded or
        /// nothing matches.
        /// </summary>
        public List<TerrainInfo> GetTerrain(TerrainConfig.DataType type,double lon,double lat) {
            var list = new List<TerrainInfo>();

            if (infoList.ContainsKey(type)) {
                var tlist = infoList[type];
                for (int i = 0; i < tlist.Count; i++) {
                    if (tlist[i].Contain(lon, lat)) {
                        list.Add(tlist[i]);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Decodes the numberSize bytes already in BUFEER as the given type and returns false for
        /// that type's maximum value, treated as no-data. Complex and unknown types also give
        /// false. When the file's byte order differs from the machine's, the bytes are reversed
        /// into BUFEER[valueSize..] and decoded from there.
        /// </summary>
        private bool ReadValue(NumberType type, int valueSize, out float result) {
            result = -1;

            int index = 0;

            if (isLittleEndian != System.BitConverter.IsLittleEndian) {
                int p = 0;
                for (int i = valueSize - 1; i >= 0; i--) {
                    BUFEER[valueSize + p] = BUFEER[i];
                    p++;
                }

                index = valueSize;
            }

            switch (type) {
                case NumberType.GDT_Byte:
                    var val = BUFEER[index];
                    if (val == (byte)255) return false;
                    result = val;
                    return true;
                case NumberType.GDT_UInt16:
                    var val2 = BitConverter.ToUInt16(BUFEER, index);
                    if (val2 == (ushort)65535) return false;
                    result = val2;
                    return true;
                case NumberType.GDT_Int16:
                    var val3 = BitConverter.ToInt16(BUFEER, index);
                    if (val3 == (short)32767) return false;
                    result = val3;
                    return true;
                case NumberType.GDT_UInt32:
                    var val4 = BitConverter.ToUInt32(BUFEER, index);
                    if (val4 == (uint)4294967295) return false;
                    result = val4;
                    return true;
                case NumberType.GDT_Int32:
                    var val5 = BitConverter.ToInt32(BUFEER, index);
                    if (val5 == (int)2147483647) return false;
                    result = val5;
                    return true;
                case NumberType.GDT_Float32:
                    var val6 = BitConverter.ToSingle(BUFEER, index);
                    if (val6 == float.MaxValue) return false;
                    result = val6;
                    return true;
                case NumberType.GDT_Float64:
                    var val7 = BitConverter.ToDouble(BUFEER, index);
                    if (val7 == double.MaxValue) return false;
                    result =(float) val7;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Byte width of one sample, or -1 for types that ReadValue can't decode.
        /// </summary>
        private int GetNumberSize(NumberType type) {
            switch (type) {
                case NumberType.GDT_Byte:
                    return 1;
                case NumberType.GDT_UInt16:
                    return 2;
                case NumberType.GDT_Int16:
                    return 2;
                case NumberType.GDT_UInt32:
                    return 4;
                case NumberType.GDT_Int32:
                    return 4;
                case NumberType.GDT_Float32:
                    return 4;
                case NumberType.GDT_Float64:
                    return 8;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Unity coroutine that fetches info.xml from TerrainConfig.GetDemUrl and parses it. isInit
        /// becomes true on every path, so a caller waiting on it must still check isError before
        /// sampling.
        /// </summary>
        public IEnumerator LoadConfig() {
            string path = TerrainConfig.GetDemUrl("info.xml");

            UnityWebRequest www = UnityWebRequest.Get(path);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError) {
                Debug.Log(www.error);
                isError = true;
                isInit = true;
                yield break;
            }

            bool res = ReadXml(www.downloadHandler.text);

            if (res) {
                isError = false;
                isInit = true;
            } else {
                isError = true;
                isInit = true;
            }
        }

        /// <summary>
        /// Byte order of the tile files, compared with the machine's in ReadValue.
        /// </summary>
        public bool isLittleEndian = true;
        public int maxFileCount = 10;
        /// <summary>
        /// list and queue together form the stream cache, with queue holding the same keys in open
        /// order.
        /// </summary>
        public Dictionary<string, FileStream> list = new Dictionary<string, FileStream>();
        public Queue<string> queue = new Queue<string>();

        public Dictionary<TerrainConfig.DataType, List<TerrainInfo>> infoList = new Dictionary<TerrainConfig.DataType, List<TerrainInfo>>();

        /// <summary>
        /// Each child of the root becomes one TerrainInfo appended to the list for its type, so
        /// loading again without Close adds duplicates. Any parse error is logged and returns
        /// false, but entries added before the error stay in infoList.
        /// </summary>
        private bool ReadXml(string str) {
            try {
                var doc = XDocument.Parse(str);
                var xRoot = doc.Root;
                var list = xRoot.Elements();

                foreach (var item in list) {
                    // The type attribute is matched case-insensitively against the
                    // TerrainConfig.DataType names.
                    TerrainConfig.DataType type = (TerrainConfig.DataType)Enum.Parse(typeof(TerrainConfig.DataType), item.Attribute("type").Value,true);
                    List<TerrainInfo> l = null;

                    if (infoList.ContainsKey(type)) {
                        l = infoList[type];
                    } else {
                        l = new List<TerrainInfo>();
                        infoList[type] = l;
                    }

                    var data = new TerrainInfo();
                    data.type = type;
                    data.name = item.Attribute("name").Value;
                    // dataType holds the integer NumberType code.
                    data.numberType = (NumberType)int.Parse(item.Attribute("dataType").Value);
                    data.width = int.Parse(item.Attribute("w").Value);
                    data.height = int.Parse(item.Attribute("h").Value);
                    // double.Parse uses the invariant culture, so "120.5" reads the same in
                    // every locale.
                    data.left = double.Parse(item.Attribute("left").Value, CultureInfo.InvariantCulture);
                    data.top = double.Parse(item.Attribute("top").Value, CultureInfo.InvariantCulture);
                    data.xPixel = double.Parse(item.Attribute("xPixel").Value, CultureInfo.InvariantCulture);
                    data.yPixel = double.Parse(item.Attribute("yPixel").Value, CultureInfo.InvariantCulture);
                    data.xRot = double.Parse(item.Attribute("xRot").Value, CultureInfo.InvariantCulture);
                    data.yRot = double.Parse(item.Attribute("yRot").Value, CultureInfo.InvariantCulture);
                    data.resolution = int.Parse(item.Attribute("tileSize").Value);
                    // Tiles carry one extra row and column, so the bilinear neighbours at a tile's
                    // edge are in the same file.
                    data.size = data.resolution + 1;
                    // right and bottom are not read from the file; they are derived from the
                    // geotransform of the last pixel (width-1, height-1).
                    data.GetLonLat(data.width - 1, data.height - 1, out data.right, out data.bottom);

                    l.Add(data);
                }
                return true;
            } catch (Exception ex) {
                Debug.Log("地形config解析失败："+ex);
                return false;
            }
        }

        /// <summary>
        /// Closes every cached stream and clears the config and both flags, so LoadConfig must run
        /// again before GetTerrain returns anything.
        /// </summary>
        public void Close() {
            foreach (var item in list.Values) {
                item.Close();
            }

            list.Clear();
            queue.Clear();
            infoList.Clear();
            isInit = false;
            isError = false;
        }

        /// <summary>
        /// One raster's index entry: its bounds, sample type, tile size and an affine geotransform
        /// (left, top, xPixel, xRot, yRot, yPixel).
        /// </summary>
        public class TerrainInfo {
            public TerrainConfig.DataType type;
            public NumberType numberType;
            public string name;
            public int width;
            public int height;
            public double left;
            public double top;
            public double right;
            public double bottom;
            public double xPixel;
            public double yPixel;
            public double xRot;
            public double yRot;
            public int resolution;
            public int size;

            public bool Contain(double lon, double lat) {
                return lon >= left && lon <= right && lat >= bottom && lat <= top;
            }

            /// <summary>
            /// Converts a pixel to lon/lat through the affine geotransform. With xRot and yRot at
            /// zero this reduces to left + x*xPixel and top + y*yPixel.
            /// </summary>
            public void GetLonLat(int x, int y, out double lon, out double lat) {
                lon = left + x * xPixel + y * xRot;
                lat = top + x * yRot + y * yPixel;
            }

            /// <summary>
            /// Inverse of GetLonLat. It solves the two linear equations for the row first, then for
            /// the column, and truncates both toward zero, so a point less than one pixel west or
            /// north of the origin still gives index 0.
            /// </summary>
            public void GetIndex(double lon, double lat, out int x, out int y) {
                double row = lat * xPixel - top * xPixel - lon * yRot + left * yRot;
                row /= xPixel * yPixel - xRot * yRot;
                double col = (lon - left - row * xRot) / xPixel;
                x = (int)col;
                y = (int)row;
            }
        }

        /// <summary>
        /// Sample type codes, numbered like GDAL's data types; only codes 1 to 7 have a size and a
        /// decoder here.
        /// </summary>
        public enum NumberType {
            GDT_Unknown = 0,
            GDT_Byte = 1,
            GDT_UInt16 = 2,
            GDT_Int16 = 3,
            GDT_UInt32 = 4,
            GDT_Int32 = 5,
            GDT_Float32 = 6,
            GDT_Float64 = 7,
            GDT_CInt16 = 8,
            GDT_CInt32 = 9,
            GDT_CFloat32 = 10,
            GDT_CFloat64 = 11,
        }
    }
}
