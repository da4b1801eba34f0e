namespace ParadoxNotion.Serialization.FullSerializer
{

    /// <summary>
    /// Behaviors for serializing members.
    /// </summary>
    public enum fsMemberSerialization
    {

        /// <summary>
        /// Serialize none of the properties or fields, unless they are explicitly
        /// marked for serialization.
        /// </summary>
        OptIn,

        /// <summary>
        /// Serialize all of the properties and fields, unless they are explicitly
        /// marked not for serialization.
        /// </summary>
        OptOut,

        /// <summary>
        /// Do default member serialization for this type without checking for
        /// [fsIgnore], [fsProperty], or [fsObject] on any type declarations.
        /// </summary>
        Default,
    }
}
