/*
 * Wraps the kernel32 private-profile calls to write and read single keys of one INI file, and only
 * touches the file when it already exists.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace NumSection
{
    public class Ini
    {
        public string path;
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath
        );

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            System.Text.StringBuilder retVal,
            int size,
            string filePath
        );
        public Ini(string INIPath)
        {
            path = INIPath;
        }

        public bool IniWriteValue(string Section, string Key, string Value)
        {
            // A missing file gives false without calling the API, so this method never creates the
            // file.
            if (System.IO.File.Exists(path))
            {
                int res = WritePrivateProfileString(Section, Key, Value, path);
                if (res == 0)
                    return false;
                return true;
            }
            else
                return false;
        }

        public string IniReadValue(string Section, string Key)
        {
            if (System.IO.File.Exists(path))
            {
                System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
                // A missing section or key yields the empty default, the same result as a missing
                // file; longer values are cut to fit the 255-character buffer.
                GetPrivateProfileString(Section, Key, "", temp, 255, this.path);

                return temp.ToString();
            }
            else
                return string.Empty;
        }

    }
}
