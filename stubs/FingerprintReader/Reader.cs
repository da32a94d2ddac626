// Stand-in for the fingerprint reader (a device that can't be had here). The finger on the glass
// is the file named by the FingerReaderFile setting: no file, no reader; each capture reads it.
using System.Configuration;
using System.IO;

namespace FingerprintReader
{
    public class Reader
    {
        readonly string file = ConfigurationManager.AppSettings["FingerReaderFile"];

        /// <summary>
        /// Opens the reader; false when it is absent.
        /// </summary>
        public bool Open()
        {
            return File.Exists(file);
        }

        /// <summary>
        /// The template of the finger on the glass, or null when none could be read.
        /// </summary>
        public byte[] Capture()
        {
            try
            {
                return File.ReadAllBytes(file);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
