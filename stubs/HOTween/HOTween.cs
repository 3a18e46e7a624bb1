// Stand-in for HOTween (Holoville.HOTween, not its code): To moves the named float, Vector2 or Vector3
// property or field of a target to a value over a duration of game time, a step each frame.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
		public TweenParms Prop(string name, object value)
		{
			properties.Add(new KeyValuePair<string, object>(name, value));
			return this;
		}
	}

	public static class HOTween
	{
		internal class Tween
		{
			public object target;
			public PropertyInfo property;
			public FieldInfo field;
			public object from, to;
			public float duration, elapsed;
		}

		internal static readonly List<Tween> tweens = new List<Tween>();

		public static void Init() { }

		public static void To(object target, float duration, TweenParms parms)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var p in parms.properties)
			{
				var tween = new Tween { target = target, to = p.Value, duration = duration };
				tween.property = target.GetType().GetProperty(p.Key, flags);
				tween.field = tween.property == null ? target.GetType().GetField(p.Key, flags) : null;
				tween.from = tween.property != null ? tween.property.GetValue(target) : tween.field.GetValue(target);
				tweens.Add(tween);
			}
		}

		private static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from + (to - from) * t; }

		internal static void Step()
		{
			foreach (var tween in tweens.ToArray())
			{
				var unityObject = tween.target as Object;
				if (!ReferenceEquals(unityObject, null) && !unityObject)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float t = tween.duration <= 0 ? 1 : System.Math.Min(1f, tween.elapsed / tween.duration);
				object value;
				if (tween.from is float) value = (float)tween.from + ((float)tween.to - (float)tween.from) * t;
				else if (tween.from is Vector2) value = (Vector2)Lerp((Vector2)tween.from, (Vector2)tween.to, t);
				else value = Lerp((Vector3)tween.from, (Vector3)tween.to, t);
				if (tween.property != null) tween.property.SetValue(tween.target, value);
				else tween.field.SetValue(tween.target, value);
				if (t >= 1) tweens.Remove(tween);
			}
		}
	}
}
