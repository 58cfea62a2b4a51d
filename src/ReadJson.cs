/*
 * Loads part records from a JSON file into the shared Globel.parts array, through one lazily
 * created ReadJson instance.
 */
using LitJson;
using System.IO;

public class ReadJson
{
    private static ReadJson instance;

    public static ReadJson GetInstance()
    {
        if (instance == null)
        {
            instance = new ReadJson();
        }
        return instance;
    }

    public void Read(string url)
    {
        StreamReader reader;
        reader = File.OpenText(url);

        string jsonString = reader.ReadToEnd();
        reader.Close();
        JsonData mission = JsonMapper.ToObject(jsonString);
        // The array is replaced by 27 empty slots on every call, and slots beyond the number of
        // JSON entries stay null.
        Globel.parts = new Part[27];

        JsonData missions = mission["Parts"];
        for (int i = 0; i < missions.Count; i++)
        {
            JsonData temp = missions[i];
            Part part = new Part();
            // Each field must be stored as a JSON string and is then parsed, so "3" becomes 3 and
            // "true" becomes true.
            part.map = int.Parse((string)temp["map"]);
            part.part = int.Parse((string)temp["part"]);
            part.canChose = bool.Parse((string)temp["canChose"]);
            part.score = int.Parse((string)temp["score"]);
            Globel.parts[i] = part;
        }
    }

}
