// Stand-in for the Google Play OBB downloader: expansion files kept in a folder under persistentDataPath.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    const string MainFileName = "main.1.com.example.petsimulator.obb";
    const string PatchFileName = "patch.1.com.example.petsimulator.obb";

    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return ExistingFile(expansionFilePath, MainFileName);
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return ExistingFile(expansionFilePath, PatchFileName);
    }

    // Stands for the store download: leaves a main expansion file in the folder.
    public static void FetchOBB()
    {
        string folder = GetExpansionFilePath();
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, MainFileName);
        File.WriteAllText(path, "Stand-in expansion file.\n");
        Debug.Log("GooglePlayDownloader.FetchOBB: downloaded " + path);
    }

    static string ExistingFile(string folder, string fileName)
    {
        if (string.IsNullOrEmpty(folder)) return null;
        string path = Path.Combine(folder, fileName);
        return File.Exists(path) ? path : null;
    }
}
