/*
 * uScript action node that lists the names of the animation states on the target's Animation
 * component, optionally keeping only names that contain Filter. With a filter it first counts
 * matches to size the array, then fills the array in a second pass in component order. Without an
 * Animation component it returns a one-element array holding an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Get the list of Animations from the target GameObject.
/// </summary>
[NodePath("Actions/Animation")]

[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Get the list of animation names on the target GameObject.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://www.uscript.net/docs/index.php?title=Node_Reference_Guide")]

[FriendlyName("Get Animations", "Get the list of animation names on the target GameObject.")]
public class uScriptAct_GetAnimations : uScriptLogic
{
   private string[] m_Animations = null;

   public bool Out { get { return true; } }

   public void In([FriendlyName("Target", "The target GameObject with the animations.")] GameObject Target,
                  [FriendlyName("Filter", "(optional) A string used to filter the returned animations to ones that contain this string.")] [SocketState(false,false)] string Filter,
                  [FriendlyName("Animations", "The list of animations as a String List variable.")] out string[] Animations
                 )
   {
     Animation animation = (Animation)Target.GetComponent("Animation");
     int index = 0;
     if(animation != null)
     {
	     // An empty filter sizes the array by GetClipCount, and the fill loop below assumes this
	     // equals the number of enumerated states.
	     if(Filter == string.Empty)
	     {
		     m_Animations = new string[animation.GetClipCount()];
	     }
	     else
	     {

		     // Example: states walk, run and walk_fast with filter "walk" count 2 and yield
		     // {"walk", "walk_fast"}; Contains is case-sensitive.
		     foreach(AnimationState anim in animation)
		     {
			     if(anim.name.Contains(Filter))
			     {
				     index++;
			     }
		     }
		     m_Animations = new string[index];
	     }
	     // index is reused as the write position, so it restarts at 0.
	     index = 0;

	     foreach(AnimationState anim in animation)
	     {
		     if(Filter != string.Empty)
		     {
			     if(anim.name.Contains(Filter))
			     {
				     m_Animations[index] = anim.name;
				     index++;
			     }
		     }
		     else
		     {
			     m_Animations[index] = anim.name;
			     index++;
		     }
	     }
	     Animations = m_Animations;
     }
     else
     {
	     m_Animations = new string[1];
	     m_Animations[0] = string.Empty;
	     Animations = m_Animations;
     }
   }
}
