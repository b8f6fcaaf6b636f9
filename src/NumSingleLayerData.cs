/*
 * For one folder, gets the layer height from the path and lists the folder's files both as full
 * paths and as bare names. getNoPathFileNames calls getPathFileNames itself, so it can be used
 * alone.
 */
using System;
using System.Collections;
using System.IO;

namespace NumSection
{
    class NumSingleLayerData
    {
        protected string sFilePath = null;
        protected int height;
        public ArrayList ListPathFileName = new ArrayList();
        public ArrayList ListNoPathFileName = new ArrayList();

        public string FilePath
        {
            get { return sFilePath; }
            set { sFilePath = value; }
        }

        /// <summary>
        /// 读取文件夹名称
        /// </summary>
        /// <returns></returns>
        public bool getHeightFromPathName()
        {
            try
            {
                string dir;
                dir = sFilePath;

                // Drops everything after the last backslash and parses the segment before it, so
                // "D:\d\850\" and "D:\d\850\f" both give 850. No backslash or non-numeric text
                // throws and returns false.
                dir = dir.Substring(0, dir.LastIndexOf('\\'));
                height = Convert.ToInt32(dir.Substring(dir.LastIndexOf("\\") + 1, dir.Length - dir.LastIndexOf("\\") - 1));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 读取文件名
        /// </summary>
        /// <returns></returns>
        public bool getPathFileNames()
        {
            try
            {
                string FilePath;
                string[] FilePaths = Directory.GetFiles(sFilePath);
                ListPathFileName.Clear();
                for (int i = 0; i < FilePaths.Length; ++i)
                {
                    // Slashes become backslashes so that the backslash-based name splitting below
                    // and in NumSingleFileStruct works.
                    FilePath = FilePaths[i].Replace('/', '\\');
                    ListPathFileName.Add(FilePath);
                }
                // Full paths are sorted in ascending string order.
                ListPathFileName.Sort();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 读取文件名，不含路径
        /// </summary>
        /// <returns></returns>
        public bool getNoPathFileNames()
        {
            if (getPathFileNames())
            {
                string noFilePath;
                // An empty folder counts as a failure.
                if (ListPathFileName == null || ListPathFileName.Count<1)
                {
                    return false;
                }
                ListNoPathFileName.Clear();
                foreach (string FilePath in ListPathFileName)
                {
                    noFilePath = FilePath;
                    noFilePath = noFilePath.Substring(noFilePath.LastIndexOf("\\") + 1, noFilePath.Length - noFilePath.LastIndexOf("\\") - 1);
                    ListNoPathFileName.Add(noFilePath);
                }
                ListNoPathFileName.Sort();
                // Reversing after Sort leaves the bare names in descending string order, so
                // "b.024" comes before "b.012".
                ListNoPathFileName.Reverse();
                return true;
            }
            else
                return false;
        }
    }
}
