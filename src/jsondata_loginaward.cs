/*
 * Login reward reply; the article_id and articleQy of each entry are what LoginAwardItem.SetData
 * reads.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class jsondata_loginaward_data {
    public int articleQy;
    public int article_id;
}

[Serializable]
public class jsondata_loginaward {
    public string msg;
    public List<jsondata_loginaward_data> result;
    public string flag;
}
