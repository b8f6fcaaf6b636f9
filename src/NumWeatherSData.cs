/*
 * Collects the numeric subfolder names of one directory, skipping "9999", as integers in ascending
 * numeric order.
 */
using System;
using System.Collections;
using System.IO;

namespace NumSection
{
    class NumWeatherSData
    {
        protected string pathName = null;
        string name;
        public ArrayList ListHeightFolderNames;

        public string FilePath
        {
            get { return pathName; }
            set { pathName = value; }
        }

        /// <summary>
        /// 读取气压层文件名
        /// </summary>
        /// <returns></returns>
        public bool getHeightFolderNames()
        {
            ListHeightFolderNames = new ArrayList();
            try
            {
                string[] Dirs = Directory.GetDirectories(this.pathName);
                for (int i = 0; i < Dirs.Length; ++i)
                {
                    string Dir;
                    int DirValue;

                    // Slashes are normalized so that the backslash split finds the last segment.
                    Dir = Dirs[i].Replace('/', '\\');
                    Dir = Dir.Substring(Dir.LastIndexOf("\\") + 1, Dir.Length - Dir.LastIndexOf("\\") - 1);
                    if (Dir != "9999")
                    {
                        // A non-numeric folder name throws; the catch returns false, and the list
                        // keeps only the values added before it.
                        DirValue = Convert.ToInt32(Dir);
                        this.ListHeightFolderNames.Add(DirValue);
                    }

                }
                // Sorting ints rather than strings puts 500, 850 and 1000 in numeric order.
                this.ListHeightFolderNames.Sort();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
