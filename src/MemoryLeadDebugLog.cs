/*
 * Writes the names of all loaded textures, or of all loaded animation clips, to a new log file.
 * Resources.FindObjectsOfTypeAll also finds assets and hidden objects, not just scene objects.
 * Each file is created under CommonValue.LogDir. Its name is built from the caller's prefix, a
 * kind tag and the seconds since startup, so calls made at different times write separate files.
 */
using PrideLor.Client.Common;
using System.IO;
using UnityEngine;

public class MemoryLeadDebugLog 
{
    
	public static void RecordAllCurrentTexture(string filename)
    {
        using (StreamWriter writer = new StreamWriter(CommonValue.LogDir + filename + "Tex" + Time.realtimeSinceStartup.ToString() + ".log", false, CommonFunc.GetCharsetEncoding()))
        {
            Texture[] texs = (Texture[])Resources.FindObjectsOfTypeAll(typeof(Texture));
            // The first line is the total count; after it comes one name per texture.
            writer.WriteLine(texs.Length.ToString());
            foreach(Texture tex in texs)
            {
                writer.WriteLine(tex.name);
                // Only textures whose exact type is not Texture2D get their type and size lines,
                // written with no separator, e.g. width512.
                if (tex.GetType() != typeof(Texture2D))
                {
                    writer.WriteLine("\t" + tex.GetType().Name);
                    writer.WriteLine("\twidth" + tex.width.ToString());    
                    writer.WriteLine("\theight" + tex.height.ToString());    
                }
            }
            
            writer.Close();
        }
    }

    public static void RecordAllCurrentAnimation(string filename)
    {
        using (StreamWriter writer = new StreamWriter(CommonValue.LogDir + filename + "Ani" + Time.realtimeSinceStartup.ToString() + ".log", false, CommonFunc.GetCharsetEncoding()))
        {
            // Unlike the texture log, this log writes no count line, only one clip name per line.
            AnimationClip[] anis = (AnimationClip[])Resources.FindObjectsOfTypeAll(typeof(AnimationClip));

            foreach (AnimationClip ani in anis)
            {
                writer.WriteLine(ani.name);   
            }
            
            writer.Close();
        }
    }
}
