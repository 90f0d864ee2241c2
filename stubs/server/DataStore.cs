// Stand-in for the BIM server's storage: records and schemas as JSON files in a working copy of data/.
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace BimServer
{
    /// <summary>
    /// Records: records/&lt;id&gt;.json (BUILD "Shape B", or SHAPE "Shape C" when it has shapeCoordinate).
    /// Schemas: schemas/&lt;sectionType&gt;.json ("Shape S").
    /// </summary>
    public class DataStore
    {
        private readonly string records;
        private readonly string schemas;
        private readonly object gate = new object();

        public DataStore(string sourceDir, string runDir)
        {
            Copy(sourceDir, runDir);
            records = Path.Combine(runDir, "records");
            schemas = Path.Combine(runDir, "schemas");
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        /// <summary>The record's text, or null when the id is unknown or of the other type.</summary>
        public string GetRecord(string id, string type)
        {
            lock (gate)
            {
                string path = RecordPath(id);
                if (path == null || !File.Exists(path))
                {
                    return null;
                }
                string text = File.ReadAllText(path);
                return IsType(JsonNode.Parse(text), type) ? text : null;
            }
        }

        /// <summary>The schema of the record's section type, or null.</summary>
        public string GetSchema(string id, string type)
        {
            string text = GetRecord(id, type);
            if (text == null)
            {
                return null;
            }
            JsonNode record = JsonNode.Parse(text);
            string section = (string)(record["sectionType"] ?? record["type"]);
            if (string.IsNullOrEmpty(section) || section.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }
            string path = Path.Combine(schemas, section + ".json");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>
        /// Stores each posted value under its alias in the record's attributes and writes the record
        /// back. Returns the HTTP status.
        /// </summary>
        public int SaveAttributes(string body)
        {
            JsonNode post;
            try
            {
                post = JsonNode.Parse(body);
            }
            catch (JsonException)
            {
                return 400;
            }
            if (post == null || post["id"] == null || !(post["attributes"] is JsonArray values))
            {
                return 400;
            }
            string id = post["id"].ToString();
            string type = post["type"] == null ? null : post["type"].ToString();
            lock (gate)
            {
                string path = RecordPath(id);
                if (path == null || !File.Exists(path))
                {
                    return 404;
                }
                JsonNode record = JsonNode.Parse(File.ReadAllText(path));
                if (!IsType(record, type))
                {
                    return 404;
                }
                JsonObject attributes = record["attributes"] as JsonObject;
                if (attributes == null)
                {
                    attributes = new JsonObject();
                    record["attributes"] = attributes;
                }
                foreach (JsonNode item in values)
                {
                    string alias = item?["alias"]?.ToString();
                    if (string.IsNullOrEmpty(alias))
                    {
                        continue;
                    }
                    JsonNode value = item["value"];
                    attributes[alias] = value == null ? "" : value.ToString();
                }
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                };
                File.WriteAllText(path, record.ToJsonString(options) + "\n");
            }
            return 200;
        }

        private string RecordPath(string id)
        {
            if (string.IsNullOrEmpty(id) || id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || id.Contains(".."))
            {
                return null;
            }
            return Path.Combine(records, id + ".json");
        }

        /// <summary>SHAPE records carry shapeCoordinate, BUILD records do not; no type accepts both.</summary>
        private static bool IsType(JsonNode record, string type)
        {
            bool isShape = record is JsonObject obj && obj.ContainsKey("shapeCoordinate");
            if (string.Equals(type, "SHAPE", StringComparison.OrdinalIgnoreCase))
            {
                return isShape;
            }
            if (string.Equals(type, "BUILD", StringComparison.OrdinalIgnoreCase))
            {
                return !isShape;
            }
            return string.IsNullOrEmpty(type);
        }
    }
}
