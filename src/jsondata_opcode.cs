/*
 * Serializable time string plus a list, created empty, of entries pairing an opcode with an
 * integer time.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class jsondata_opcode
{
    public string time;
    public List<jsondata_opcode_info> opcode_infos = new List<jsondata_opcode_info>();
}

[System.Serializable]
public class jsondata_opcode_info
{
    public string opcode;
    public int optime;
 
}
