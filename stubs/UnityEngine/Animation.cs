// Stands in for the Unity engine: the legacy Animation and the Mecanim Animator, without any skinning: they only keep which clip or state plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	// A clip plays until another replaces it; a cross-fade replaces it at once.
	public class Animation : Component
	{
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;

		public AnimationState this[string name]
		{
			get { return states.GetValueOrDefault(name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
			states[newName] = new AnimationState();
		}

		public AnimationClip GetClip(string name)
		{
			return clips.GetValueOrDefault(name);
		}

		public bool Play(string animation)
		{
			if(!clips.ContainsKey(animation))
			{
				return false;
			}
			playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	// Each state is entered while the bool of its name is on.
	public class Animator : Component
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly Dictionary<string, float> stateLengths = new Dictionary<string, float>();

		public float speed = 1;

		public void AddState(string name, float length)
		{
			stateLengths[name] = length;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();

			foreach(KeyValuePair<string, float> state in stateLengths)
			{
				if(GetBool(state.Key))
				{
					info.length = state.Value;
				}
			}
			return info;
		}
	}
}
