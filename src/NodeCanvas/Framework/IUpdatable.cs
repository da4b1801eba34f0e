using UnityEngine;

namespace NodeCanvas.Framework
{	
    ///<summary>An interface to implement on a node if it requires updating in the Update loop</summary>
    public interface IUpdatable
    {
        void Update();
    }
}
