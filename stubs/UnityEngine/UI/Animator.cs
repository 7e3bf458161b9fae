// Stand-in for Unity's Animator (UnityEngine): no clips are played; it keeps the parameters named
// in the prefab and sends its animation events by time. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	// An animation event: `method` is sent with SendMessage once the animator has played `time`
	// seconds (scaled time) since it was enabled or rebound, or since `trigger` was set if given.
	[Serializable]
	public class AnimatorEvent
	{
		public string method;
		public float time;
		public string trigger;
	}

	public class Animator : Behaviour
	{
		// Prefab: parameterNames="awake,destory,isOn:Bool" (type Trigger unless ":Type" follows).
		public string[] parameterNames = new string[0];
		public List<AnimatorEvent> events = new List<AnimatorEvent>();

		readonly Dictionary<string, float> clocks = new Dictionary<string, float>();
		readonly HashSet<AnimatorEvent> sent = new HashSet<AnimatorEvent>();

		public bool isInitialized { get { return true; } }

		public AnimatorControllerParameter[] parameters
		{
			get
			{
				var list = new List<AnimatorControllerParameter>();
				foreach (var p in parameterNames)
				{
					var parts = p.Trim().Split(':');
					var type = parts.Length > 1 ? (AnimatorControllerParameterType)Enum.Parse(typeof(AnimatorControllerParameterType), parts[1]) : AnimatorControllerParameterType.Trigger;
					list.Add(new AnimatorControllerParameter { name = parts[0], type = type });
				}
				return list.ToArray();
			}
		}

		public void SetTrigger(string name) { Restart(name); }
		public void Rebind() { Restart(""); }

		void OnEnable() { Restart(""); }

		// "" is the clock since enable or Rebind, which starts every animation over.
		void Restart(string trigger)
		{
			if (trigger == "") clocks.Clear();
			clocks[trigger] = 0f;
			sent.RemoveWhere(e => trigger == "" || e.trigger == trigger);
		}

		internal override void EngineUpdate()
		{
			foreach (var k in new List<string>(clocks.Keys)) clocks[k] += Time.deltaTime;
			foreach (var e in events.ToArray())
			{
				float t;
				if (sent.Contains(e) || !clocks.TryGetValue(e.trigger ?? "", out t) || t < e.time) continue;
				sent.Add(e);
				gameObject.SendMessage(e.method);
			}
		}
	}
}
