/// <summary>
/// Holds the string keys that name the activity list, item and treasure configs.
/// </summary>
public class ConfigList
{
    public  const   string  ActivityConfig  = "activitylist";
    public  const   string  ItemConfig      = "item";
    public  const   string  TreasureConfig  = "treasure";
}
