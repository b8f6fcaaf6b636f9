/*
 * Lists the subfolder names of one directory, skipping a folder named "9999", and keeps them
 * sorted.
 */
using System;
using System.Collections;
using System.IO;

namespace NumSection
{
    class NumSingleKindData
    {
        protected string sPathName = null;
        string name;
        public ArrayList ListWeatherFolderNames;

        public string FilePath
        {
            get { return sPathName; }
            set { sPathName = value; }
        }

        /// <summary>
        /// 读取天气文件名
        /// </summary>
        /// <returns></returns>
        public bool getWeatherFolderNames()
        {
            ListWeatherFolderNames = new ArrayList();
            try
            {
                // A missing or null path makes GetDirectories throw, which gives false with an
                // empty list.
                string[] Dirs = Directory.GetDirectories(this.sPathName);
                for (int i = 0; i < Dirs.Length; ++i)
                {
                    string Dir;
                    Dir = Dirs[i];
                    // Keeps only the last path segment, so "D:\data\500" gives "500"; with no
                    // backslash, LastIndexOf gives -1 and the whole string is kept.
                    Dir = Dir.Substring(Dir.LastIndexOf("\\") + 1, Dir.Length - Dir.LastIndexOf("\\") - 1);
                    if (Dir != "9999")
                    {
                        this.ListWeatherFolderNames.Add(Dir);
                    }
                }
                // Names are sorted as strings, so "1000" comes before "850".
                this.ListWeatherFolderNames.Sort();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
