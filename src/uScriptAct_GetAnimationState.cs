/*
 * uScript action node that reads the blend weight, normalized time, length, speed, layer and wrap
 * mode of one named clip's AnimationState on the target's Animation component and returns them as
 * out values. Out is always true, so the graph always continues.
 */
using UnityEngine;

/// <summary>
/// Returns AnimationState properties of the specified animation.
/// </summary>
[NodePath("Actions/Animation")]

[NodeCopyright("Copyright 2011 by Detox Studios LLC")]
[NodeToolTip("Returns AnimationState properties of the specified animation.")]
[NodeAuthor("Detox Studios LLC", "http://www.detoxstudios.com")]
[NodeHelp("http://www.uscript.net/docs/index.php?title=Node_Reference_Guide")]

[FriendlyName("Get Animation State", "Returns AnimationState properties of the specified animation attached to the target GameObject.")]
public class uScriptAct_GetAnimationState : uScriptLogic
{
   public bool Out { get { return true; } }

   public void In([FriendlyName("Target", "The GameObject containing the animtion clip.")] GameObject target,
                  [FriendlyName("Animation", "The animation clip name you wish to get information on.")] string animationName,
                  [FriendlyName("Blend Weight", "Weight of the animation for blending (0.0 to 1.0).")] [SocketState(false,false)] out float weight,
                  [FriendlyName("Normalized Position", "The current frame of the animation as a percentage (0.0 to 1.0).")] [SocketState(false,false)] out float normalizedPosition,
                  [FriendlyName("Length", "The length of the animation in seconds.")] out float animLength,
                  [FriendlyName("Speed Factor", "The current animation speed (default is 1).")] out float speed,
                  [FriendlyName("Layer", "The current layer of the animation (default is 0).")] out int layer,
                  [FriendlyName("Wrap Mode", "The current wrap mode of the animation.")] [SocketState(false,false)] out UnityEngine.WrapMode wrapMode
                 )
    {

      // Each line looks up the Animation component and the named state again. The target needs an
      // Animation component holding a state with exactly this name.
      weight =  target.GetComponent<Animation>()[animationName].weight;
      // normalizedTime is the state time divided by the clip length, so 1.5 s into a 3 s clip
      // gives 0.5.
      normalizedPosition = target.GetComponent<Animation>()[animationName].normalizedTime;
      // speed scales playback: 1 is the normal rate, 2 plays twice as fast, and a negative value
      // plays backwards.
      speed = target.GetComponent<Animation>()[animationName].speed;
      layer = target.GetComponent<Animation>()[animationName].layer;
      wrapMode = target.GetComponent<Animation>()[animationName].wrapMode;
      // length is the clip's duration in seconds and does not change with speed.
      animLength = target.GetComponent<Animation>()[animationName].length;
    }
}
