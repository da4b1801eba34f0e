using System.Collections.Generic;
using System.IO;

public class ReadStream
{
    public static List<string> Read(string file)
    {
        StreamReader myData = new StreamReader(file);
        string line;
        List<string> temp = new List<string>();
        while ((line = myData.ReadLine()) != null)
        {
            temp.Add(line);
        }
        return temp;
    }

}
