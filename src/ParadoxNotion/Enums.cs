using System;

namespace ParadoxNotion
{
    ///<summary>Mouse buttons</summary>
    public enum ButtonKeys
    {
        ///<summary>left</summary>
        Left = 0,
        ///<summary>right</summary>
        Right = 1,
        ///<summary>middle</summary>
        Middle = 2
    }

    ///<summary>Collision occured types.</summary>
    public enum CollisionTypes
    {
        ///<summary> once </summary>
        CollisionEnter = 0,
        ///<summary> once</summary>
        CollisionExit = 1,
        ///<summary> continious</summary>
        CollisionStay = 2,
    }

    ///<summary>Compact node status</summary>
    public enum CompactStatus
    {
        ///<summary>Failure</summary>
        Failure = 0,
        ///<summary>Success</summary>
        Success = 1
    }

    ///<summary>Comparison method between two valules…</summary>
    public enum CompareMethod
    {
        EqualTo = 0,
        GreaterThan = 1,
        LessThan = 2,
        GreaterOrEqualTo = 3,
        LessOrEqualTo = 4
    }

    ///<summary>Indicates when a mouse button is hit.</summary>
    public enum MouseClickEvent
    {
        MouseDown = 0,
        MouseUp = 1
    }

    ///<summary>Indicates mouse over an object with collider is detected.</summary>
    public enum MouseInteractionTypes
    {
        MouseEnter = 0,
        MouseExit = 1,
        MouseOver = 2
    }

    ///<summary>A operation method refering to a number</summary>
    public enum OperationMethod
    {
        Set = 0,
        Add = 1,
        Subtract = 2,
        Multiply = 3,
        Divide = 4
    }

    ///<summary>PlayDirections</summary>
    public enum PlayDirections
    {
        Forward = 0,
        Backward = 1,
        Toggle = 2
    }

    ///<summary>KeyPress void types</summary>
    public enum PressTypes
    {
        Down = 0,
        Up = 1,
        Pressed = 2
    }

    ///<summary>Trigger occured types</summary>
    public enum TriggerTypes
    {
        TriggerEnter = 0,
        TriggerExit = 1,
        TriggerStay = 2
    }
}
