namespace ParadoxNotion.Serialization
{
    ///<summary>
    ///If a serialized type is missing, the SerializationRecoverer will pass this dummy serialized object to be processed in the recoveryState and back.
    ///</summary>
    public interface IMissingRecoverable
    {
        string missingType { get; set; }
        string recoveryState { get; set; }
    }
}
