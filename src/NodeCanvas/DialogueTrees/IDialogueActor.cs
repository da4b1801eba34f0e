/*
 * Read-only members a dialogue actor exposes: name, portrait in two forms, colour, position and
 * transform.
 */
using UnityEngine;

namespace NodeCanvas.DialogueTrees
{

	///<summary>An interface for DialogueActors</summary>
	public interface IDialogueActor {
		string name {get;}
		Texture2D portrait {get;}
		Sprite portraitSprite {get;}
		Color dialogueColor {get;}
		Vector3 dialoguePosition {get;}
		Transform transform {get;}
	}
}
