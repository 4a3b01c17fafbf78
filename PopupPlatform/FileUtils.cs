using System;
using System.Collections.Generic;
using System.IO;

namespace PopupPlatform
{
    public static class FileUtils
    {
        /// <summary>
        /// Reads "name=value" lines, as the settings providers write them. The value is everything
        /// after the first '='; lines without one are skipped, and a later name replaces an earlier.
        /// </summary>
        public static Dictionary<string, string> ReadIniFileValues(StreamReader reader)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int pos = line.IndexOf('=');
                if (pos <= 0)
                    continue;
                values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
            }
            return values;
        }
    }
}
