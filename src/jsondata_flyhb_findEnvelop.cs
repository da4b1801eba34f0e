/*
 * Serializable shapes for JsonUtility replies from the red-envelope server calls. Callers treat a
 * flag of "1" as success, and each result entry's index, type, countDown, envelopID and id drive
 * spawning and reporting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class jsondata_flyhb_findEnvelop{
	public string msg;
	public List<jsondata_flyhb_findEnvelop_data> result;
	public string flag;
}
[Serializable]
public class jsondata_flyhb_envelopCount{
	public string msg;
	public int result;
	public string flag;
}
[Serializable]
public class jsondata_flyhb_findEnvelop_data{
	public int countDown;
	public string type;
	public string envelopID;
	public string id;
}

[Serializable]
public class jsondata_hongbao_result{
	public string msg;
	public string flag;
	public string result;
}
