/*
 * Plain records for bag, ball and key/value game configuration. A ball's catch rates are parsed
 * from its bag_dict_argment string. That string holds "key,count" pairs separated by semicolons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DataBag  {
	 public string bag_id ;
	 public string bag_perfab ;
     public string bag_name;
	 public string bag_desc ;
	 public string bag_icon ;
	 public string bag_isDrop ;
	 public int bag_maxNum ;
	 public string bag_type ;
	 public string bag_dict_argment ;
	 public string bag_goods_type ;
} 
 public class Data_Ball_Config{
	 public string id;
	 public string icon;
     public string name;
	 public string prefab;
	 public string bag_dict_argment;
	/// 获取当前精灵球的基础概率和随机概率
	 public Data_Bag_Argment GetBagArgment()
	 {
         
         // Returns after the first dictionary entry it enumerates, so only one pair counts. For
         // "30,20" the base rate is 30 and the random rate is 20. Returns null when no pair
         // parsed.
         foreach(var kv in GetDictParame())
         {
             Data_Bag_Argment argment = new Data_Bag_Argment();
            
             // int.Parse throws if the key part is not an integer.
             argment.baseCatchRate = int.Parse(kv.Key);
             argment.randomCatchRate = kv.Value;
            
             return argment;
             
         }
         return null;
	 }
	/// 获取当前精灵球的基础概率和随机概率
	 public Dictionary<string,int> GetDictParame()
	 {
	     Dictionary<string, int> dictArg = new Dictionary<string, int>();
	     string[] arrParame = bag_dict_argment.Split(new char[]{';'});
	     if(arrParame != null)
	     {
	         foreach(var parame in arrParame)
	         {
	             string[] parames = parame.Split(new char[] { ',' });
	             // Pieces without a comma are skipped, and a count that fails to parse becomes 0.
	             if (parames.Length > 1)
	             {
	                 int count;
                     int.TryParse(parames[1], out count);
                     // Dictionary.Add throws if the same key appears twice in the string.
                     dictArg.Add(parames[0], count);
                 }
	         }
	     }
	     return dictArg;

	 }
} 
   public class Data_CatchGame_Config    {
         public string  key ;
         public string  value ;
 } 
