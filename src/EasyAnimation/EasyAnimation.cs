namespace EasyAnimation
{
    /// <summary>
    /// When should an EasyAnimation play it's animation?
    /// </summary>
    public enum PlayActionType
    {
        /// <summary>
        /// Play the animation on Start
        /// </summary>
        On_Start,
        /// <summary>
        /// Play the animation on End
        /// </summary>
        On_End
    }


    /// <summary>
    /// Easeing methods supported
    /// </summary>
    public enum EaseActionMethod
    {
        Linear,
        SineEaseIn,
        SineEaseOut,
        SineEaseInOut,
        BounceEaseOut,
        BackEaseOut,
        BackEaseIn,
        CubicEaseOut,
        CubicEaseIn,
        CubicEaseInOut,
    
    }
}
