/*
 * Reads files into memory and looks up cached resources. ResourceDir is Cache\Resource under the
 * application base directory and is created when read. GetFile searches it for a file whose path
 * contains an id, and Get loads any file into a MemoryStream set back to position 0.
 */
using System;
using System.IO;
using System.Linq;

namespace JalriMex.ERP.Utility
{
    public class FileUtil
    {
        static string ResourceDir
        {
            get
            {
                string sPath = System.AppDomain.CurrentDomain.BaseDirectory + "Cache\\Resource\\";
                if (!System.IO.Directory.Exists(sPath))
                {
                    System.IO.Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        public static MemoryStream Get(string fileName)
        {
            MemoryStream mem;
            using (FileStream fs = new FileStream(fileName, System.IO.FileMode.Open))
            {
                // The MemoryStream stays open and is rewound on return, so callers can read, seek
                // or call ToArray on it.
                mem = new MemoryStream();
                {
                    // Copies in 4096-byte chunks until Read returns 0, which marks the end of the
                    // file. The using block disposes the FileStream before the method returns.
                    byte[] buffer = new byte[4096];
                    int read;
                    while ((read = fs.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        mem.Write(buffer, 0, read);
                    }
                }
            }
            mem.Position = 0;
            return mem;
        }

        public static string GetFile(string id)
        {
            DirectoryInfo di = new DirectoryInfo(ResourceDir);
            // Matches on the full path, not only the file name, with a case-sensitive substring
            // test. When several files match, the first one GetFiles returns wins, and an empty id
            // matches the first file.
            FileInfo fi = di.GetFiles().FirstOrDefault(f => f.FullName.Contains(id));
            if (fi != null)
            {
                return fi.FullName;
            }
            // An empty string, not null, means no file matched.
            return "";
        }
    }
}
