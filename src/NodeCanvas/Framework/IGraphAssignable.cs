using UnityEngine;

namespace NodeCanvas.Framework{
    ///<summary>Interface used for MonoBehaviours that have a Graph assigned to them</summary>
    public interface IGraphAssignable
    {
        Graph nestedGraph{ get; set;}
		Graph[] GetInstances();
    }
}
