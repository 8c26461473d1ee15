/*
 * Deletes a directory and everything under it if it exists, logging any exception instead of
 * throwing it.
 */
using UnityEngine;
using System.IO;
using System;

public class OBRORIO_FileSystem : MonoBehaviour
{
    public static void DeleteFile(string _path)
    {
        try
        {
            if (Directory.Exists(_path))
                Directory.Delete(_path, true);
        }
        catch (Exception ex)
        {
            Debuger.Log(ex);
        }
    }
}
