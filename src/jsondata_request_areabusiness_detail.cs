/*
 * Reply listing shop infos under an integer flag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class jsondata_request_areabusiness_detail {
    public int flag;
    public string msg;

    public List<MapRoleInfo_Shop> result;
}
