using System.IO;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The stage files of the dance modes, in the data folder's Stage sub-folder: one short stage
/// per mode (Stage/Rhythm.txt, Stage/Osu.txt, ...), named by SongMode. A match whose server sent
/// no stage reads its mode's file.
/// </summary>
public static class StageFile
{
    public static string PathOf(SongMode mode)
    {
        return Path.Combine(Path.Combine(Application.streamingAssetsPath, "Stage"), mode.ToString() + ".txt");
    }

    /// <summary>
    /// The file's bytes, or null when the mode has none.
    /// </summary>
    public static byte[] Load(SongMode mode)
    {
        string path = PathOf(mode);
        if (!File.Exists(path))
        {
            return null;
        }
        return File.ReadAllBytes(path);
    }
}
