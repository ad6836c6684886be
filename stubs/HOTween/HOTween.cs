// Stand-in for HOTween (the tweening library), a small working replacement: tweens of Vector3
// fields and properties (rotations given as Euler angles) advanced each frame on scaled time,
// with easing curves, Delay, TimeScale and OnComplete. Not HOTween.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutSine, EaseInCubic, EaseInCirc, EaseInOutBack, EaseInOutBounce }

	public class TweenEvent
	{
		public object[] parms;
	}

	public class TweenParms
	{
		internal class Property { public string name; public Vector3 value; public bool relative; public Vector3 from, to; public MemberInfo member; }
		internal readonly List<Property> props = new List<Property>();
		internal EaseType ease = EaseType.EaseOutSine;
		internal float delay, timeScale = 1;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string name, Vector3 value) { return Prop(name, value, false); }
		public TweenParms Prop(string name, Vector3 value, bool isRelative)
		{
			props.Add(new Property { name = name, value = value, relative = isRelative });
			return this;
		}
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms TimeScale(float scale) { timeScale = scale; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public static class HOTween
	{
		class Tween { public object target; public float duration, elapsed; public TweenParms parms; public bool begun; }
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		/// <summary>The hidden object that advances the tweens each frame.</summary>
		class Runner : MonoBehaviour
		{
			void Update() { Advance(Time.deltaTime); }
		}

		public static void Init() { Init(false, false, false); }
		/// <summary>
		/// The three flags are ignored in this stub, so no overwrite manager is ever set up,
		/// whereas in HOTween allowOverwriteManager enables one.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			if (runner) return;
			tweens.Clear();
			runner = new GameObject("HOTween");
			runner.AddComponent<Runner>();
			// The runner is always kept across scene loads in this stub; HOTween makes its
			// instance permanent only when permanentInstance is true.
			UnityEngine.Object.DontDestroyOnLoad(runner);
		}

		public static void To(object target, float duration, TweenParms parms)
		{
			Init();
			tweens.Add(new Tween { target = target, duration = duration, parms = parms });
		}

		/// <summary>Drops the running tweens of the target, with no OnComplete.</summary>
		public static void Kill(object target)
		{
			tweens.RemoveAll(t => t.target == target);
		}

		static void Advance(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				var o = t.target as UnityEngine.Object;
				if (o is UnityEngine.Object && !o) { tweens.Remove(t); continue; }
				t.elapsed += dt * t.parms.timeScale;
				float run = t.elapsed - t.parms.delay;
				if (run < 0) continue;
				if (!t.begun) Begin(t);
				float k = t.duration <= 0 ? 1 : Math.Min(1, run / t.duration);
				float e = k >= 1 ? 1 : Curve(t.parms.ease, k);
				foreach (var p in t.parms.props) Set(t.target, p, p.from + (p.to - p.from) * e);
				if (k < 1) continue;
				tweens.Remove(t);
				if (t.parms.onComplete != null) t.parms.onComplete();
			}
		}

		static void Begin(Tween t)
		{
			t.begun = true;
			foreach (var p in t.parms.props)
			{
				Type type = t.target.GetType();
				p.member = (MemberInfo)type.GetProperty(p.name) ?? type.GetField(p.name);
				object v = p.member is PropertyInfo ? ((PropertyInfo)p.member).GetValue(t.target) : ((FieldInfo)p.member).GetValue(t.target);
				p.from = v is Quaternion ? ((Quaternion)v).eulerAngles : (Vector3)v;
				p.to = p.relative ? p.from + p.value : p.value;
				if (v is Quaternion && !p.relative) p.to = Nearest(p.from, p.to);
			}
		}

		// Euler angles are tweened the short way round, as HOTween does for absolute rotations.
		static Vector3 Nearest(Vector3 from, Vector3 to)
		{
			return new Vector3(from.x + Delta(from.x, to.x), from.y + Delta(from.y, to.y), from.z + Delta(from.z, to.z));
		}
		static float Delta(float a, float b)
		{
			float d = (b - a) % 360;
			if (d > 180) d -= 360;
			if (d < -180) d += 360;
			return d;
		}

		static void Set(object target, TweenParms.Property p, Vector3 value)
		{
			var prop = p.member as PropertyInfo;
			Type type = prop != null ? prop.PropertyType : ((FieldInfo)p.member).FieldType;
			object v = type == typeof(Quaternion) ? (object)Quaternion.Euler(value) : value;
			if (prop != null) prop.SetValue(target, v); else ((FieldInfo)p.member).SetValue(target, v);
		}

		static float Curve(EaseType ease, float t)
		{
			const float s = 1.70158f * 1.525f;
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseInCirc: return 1 - (float)Math.Sqrt(1 - t * t);
				case EaseType.EaseInOutBack:
					t *= 2;
					if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
					t -= 2;
					return 0.5f * (t * t * ((s + 1) * t + s) + 2);
				default:
					return t < 0.5f ? (1 - Bounce(1 - t * 2)) * 0.5f : Bounce(t * 2 - 1) * 0.5f + 0.5f;
			}
		}
		static float Bounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
