/*
 * Reads the file at the given path into a list of its lines, without line endings, closing the
 * reader afterwards.
 */
using System.Collections.Generic;
using System.IO;

public class ReadStream
{
    public static List<string> Read(string file)
    {
        string line;
        List<string> temp = new List<string>();
        using (StreamReader myData = new StreamReader(file))
        {
            while ((line = myData.ReadLine()) != null)
            {
                temp.Add(line);
            }
        }
        return temp;
    }

}
