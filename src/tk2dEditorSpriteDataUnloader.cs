/*
 * Register and Unregister take a sprite collection and do nothing with it; ExecuteInEditMode lets
 * the component also run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dEditorSpriteDataUnloader : MonoBehaviour 
{
	public static void Register(tk2dSpriteCollectionData data)
	{
	}
	
	public static void Unregister(tk2dSpriteCollectionData data)
	{
	}
}
