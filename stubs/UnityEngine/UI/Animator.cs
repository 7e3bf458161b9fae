// Stand-in for Unity's Animator (UnityEngine): no clips are played; it keeps the parameters named
// in the prefab and sends its animation events by time. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimatorControllerParameter
	{
		public string name;
	}

	// An animation event: `method` is sent with SendMessage once the animator has played `time`
	// seconds (scaled time) since it was enabled or rebound.
	[Serializable]
	public class AnimatorEvent
	{
		public string method;
		public float time;
	}

	public class Animator : Behaviour
	{
		// Prefab: parameterNames="awake,destory".
		public string[] parameterNames = new string[0];
		public List<AnimatorEvent> events = new List<AnimatorEvent>();

		float clock;
		readonly HashSet<AnimatorEvent> sent = new HashSet<AnimatorEvent>();

		public bool isInitialized { get { return true; } }

		public AnimatorControllerParameter[] parameters
		{
			get { return parameterNames.Select(p => new AnimatorControllerParameter { name = p.Trim() }).ToArray(); }
		}

		// No clips are played, so a trigger starts nothing.
		public void SetTrigger(string name) { }
		public void Rebind() { Restart(); }

		void OnEnable() { Restart(); }

		// Enabling or Rebind starts every animation over.
		void Restart()
		{
			clock = 0f;
			sent.Clear();
		}

		internal override void EngineUpdate()
		{
			clock += Time.deltaTime;
			foreach (var e in events.ToArray())
			{
				if (sent.Contains(e) || clock < e.time) continue;
				sent.Add(e);
				gameObject.SendMessage(e.method);
			}
		}
	}
}
