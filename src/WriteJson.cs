/*
 * Serializes the array of level records to a JSON file on disk. Write creates the file only if it
 * is absent, while ReWrite deletes any existing file and writes the current data in full. Both
 * emit {"Parts":[{"map":..,"part":..,"canChose":..,"score":..},...]} with every value written as a
 * string from ToString, so canChose appears as "True" or "False".
 */
using System;
using System.Text;
using System.IO;
using LitJson;

public class WriteJson
{
    private static WriteJson instance;

    /// <summary>
    /// Lazily creates one shared instance on first call.
    /// </summary>
    public static WriteJson GetInstance()
    {
        if (instance == null)
        {
            instance = new WriteJson();
        }
        return instance;
    }

    public Boolean DateHave(string url)
    {
        if (File.Exists(url))
        {
            return true;
        }
        return false;
    }

    public void ReWrite(string url, Part[] parts)
    {
        FileInfo file = new FileInfo(url);
        // Deleting first means the file is rebuilt from scratch each time rather than appended to.
        if(File.Exists(url))
        {
            File.Delete(url);
        }
            StreamWriter st = file.CreateText();
            StringBuilder sb = new StringBuilder();
            JsonWriter write = new JsonWriter(sb);
            write.WriteObjectStart();
            write.WritePropertyName("Parts");
            write.WriteArrayStart();
            // Writes the entries in array order, so position in the file matches the index
            // witchMap * 9 + witchPart.
            for (int i = 0; i < parts.Length; i++)
            {
                write.WriteObjectStart();
                write.WritePropertyName("map");
                write.Write(parts[i].map.ToString());
                write.WritePropertyName("part");
                write.Write(parts[i].part.ToString());
                write.WritePropertyName("canChose");
                write.Write(parts[i].canChose.ToString());
                write.WritePropertyName("score");
                write.Write(parts[i].score.ToString());
                write.WriteObjectEnd();
            }
            write.WriteArrayEnd();
            write.WriteObjectEnd();
            // The whole JSON text is built in memory first and written as one line.
            st.WriteLine(sb.ToString());
            st.Close();
            st.Dispose();        
    }

    public void Write(string url,Part[] parts)
    {
        FileInfo file = new FileInfo(url);
        // If the file already exists the method does nothing, leaving the old contents in place.
        if (!File.Exists(url))
        {
            StreamWriter st = file.CreateText();
            StringBuilder sb = new StringBuilder();
            JsonWriter write = new JsonWriter(sb);
            write.WriteObjectStart();
            write.WritePropertyName("Parts");
            write.WriteArrayStart();
            for (int i = 0; i < parts.Length; i++)
            {
                write.WriteObjectStart();
                write.WritePropertyName("map");
                write.Write(parts[i].map.ToString());
                write.WritePropertyName("part");
                write.Write(parts[i].part.ToString());
                write.WritePropertyName("canChose");
                write.Write(parts[i].canChose.ToString());
                write.WritePropertyName("score");
                // Score is the best time in whole seconds, with 0 meaning none recorded.
                write.Write(parts[i].score.ToString());
                write.WriteObjectEnd();
            }
            write.WriteArrayEnd();
            write.WriteObjectEnd();
            st.WriteLine(sb.ToString());
            st.Close();
            st.Dispose();
        }        
    }

}
