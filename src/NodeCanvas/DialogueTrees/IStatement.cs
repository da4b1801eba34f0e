using UnityEngine;

namespace NodeCanvas.DialogueTrees
{

	///<summary>An interface that can be used for statements (text + audiofile + meta)</summary>
	public interface IStatement {
		string text {get;}
		AudioClip audio {get;}
		string meta {get;}
	}
}
