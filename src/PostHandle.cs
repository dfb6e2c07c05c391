/*
 * Copies a UTF-8 text file to a new path, replacing every occurrence of "fileDescriptor0" with a
 * chosen name. The source path, the name and the output path are kept in a string dictionary that
 * init seeds and the caller then fills.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace protoPostHandle
{
    class PostHandle
    {
        public Dictionary<string, string> ArgsSettings = new Dictionary<string, string>();

        /// <summary>
        /// Must run before the caller assigns values, because Add throws if a key already exists.
        /// </summary>
        public void init()
        {
            ArgsSettings.Add("-src", "");
            ArgsSettings.Add("-descName", "");
            ArgsSettings.Add("-out", "");
        }

        /// <summary>
        /// If any setting is null or empty, export does nothing and reports nothing.
        /// </summary>
        public bool checkValid()
        {
            bool valid = true;
            foreach (var item in ArgsSettings)
            {
                if (item.Value == null || item.Value == "")
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        public void export()
        {
            if (checkValid())
            {
                string srcPath = ArgsSettings["-src"];
                string descName = ArgsSettings["-descName"];
                string outPath = ArgsSettings["-out"];
                using (var stream = new StreamReader(new FileStream(srcPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.UTF8))
                {
                    string text = stream.ReadToEnd();
                    stream.Close();
                    // For example, with -descName set to "MyDesc", "fileDescriptor0.Types" becomes
                    // "MyDesc.Types".
                    string result = text.Replace("fileDescriptor0", descName);
                    // FileMode.Create overwrites any existing output file.
                    FileStream fs = new FileStream(outPath, FileMode.Create);
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(result);
                    sw.Close();
                    fs.Close();
                }
            }
        }
    }
}
