// Part of the engine stand-in: the legacy Animation component. Named states with a length that the
// host adds; the played state's time advances with the frames at its speed. Nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		public float time;

		internal AnimationState copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		static List<Animation> sAll = new List<Animation>();
		List<AnimationState> mStates = new List<AnimationState>();
		AnimationState mPlaying;

		public Animation() { sAll.Add(this); }

		public void AddState(string name, float length) { mStates.Add(new AnimationState { name = name, length = length }); }
		public AnimationState this[string name] { get { return mStates.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return mStates.GetEnumerator(); }
		public bool isPlaying { get { return mPlaying != null && mPlaying.time < mPlaying.length; } }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			mPlaying = s;
			s.time = 0;
			return true;
		}

		// the copy made by Instantiate gets its own states
		protected internal override void OnInstantiated()
		{
			int i = mStates.IndexOf(mPlaying);
			mStates = mStates.ConvertAll(s => s.copy());
			mPlaying = i < 0 ? null : mStates[i];
		}

		public static void StepAll(float seconds)
		{
			sAll.RemoveAll(a => a == null);
			foreach (Animation a in sAll)
				if (a.isPlaying) a.mPlaying.time += seconds * a.mPlaying.speed;
		}
	}
}
