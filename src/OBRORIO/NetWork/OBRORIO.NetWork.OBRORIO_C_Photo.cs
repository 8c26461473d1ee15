/*
 * Registers this component as the handler for the Photo protocol and keeps a list of the full
 * paths of the PNG files in the capture directory. Requests that reach it go straight to the base
 * service. CheckLocalThumb rebuilds the list from disk each time it runs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// 图片制作
    /// </summary>
    public class OBRORIO_C_Photo : OBRORIO_Service
    {
        /// <summary>
        /// 缩略图路径
        /// </summary>
        private string ThumbnailPath = OBRORIO_ID._CapturePath;
        /// <summary>
        /// 图片集合
        /// </summary>
        public List<string> PhotoList
        {
            get
            {
                // The list is created on first read, so callers of PhotoList never get null.
                if (photoList == null)
                {
                    photoList = new List<string>();
                }
                return photoList;
            }
        }
        private List<string> photoList;

        private void Start()
        {
            OBRORIO_Register(OBRORIO_Protocol.Photo, this);
        }

        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            return base.OBRORIO_access(_data);
        }

        private bool CheckLocalThumb()
        {
            // Clearing first means a missing directory leaves the list empty rather than holding
            // the paths from an earlier scan.
            if (PhotoList != null)
            {
                PhotoList.Clear();
            }
            DirectoryInfo dir = new System.IO.DirectoryInfo(ThumbnailPath);
            if (dir.Exists)
            {
                // Only the top level of the directory is searched, not its subfolders.
                FileInfo[] files = dir.GetFiles("*.png");
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo info = files[i];

                    PhotoList.Add(info.FullName);
                }
                return true;
            }
            else
            {
                // False tells the caller the directory does not exist, not that it holds no PNG
                // files.
                return false;
            }
        }
    }
}
