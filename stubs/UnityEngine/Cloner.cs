// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Object.Instantiate: copies what Unity serializes, references inside the copied hierarchy point to the copy.
	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> pose)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = CopyObject(original, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map, 0);
			root.transform.SetParent(parent, worldPositionStays);
			if (pose != null)
			{
				root.transform.position = pose.Item1;
				root.transform.rotation = pose.Item2;
			}
			if (parent == null || !parent.gameObject.isAsset)
			{
				foreach (Object o in map.Keys)
					if (o is GameObject)
						((GameObject)map[o]).isAsset = false;
				if (root.activeInHierarchy)
					Engine.ActivationChanged(root, true);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform);
			copy.isAsset = true;
			copy.placeholder = source.placeholder;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				if (n is Behaviour)
					((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
				copy.components.Add(n);
				if (n is MonoBehaviour)
					Engine.behaviours.Add((MonoBehaviour)n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject c = CopyTree(child.gameObject, map);
				c.transform.parentTransform = copy.transform;
				copy.transform.children.Add(c.transform);
			}
			return copy;
		}

		static Object CopyObject(Object original, Dictionary<Object, Object> map)
		{
			Type t = original.GetType();
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return original.ShallowCopy();
			Object copy = (Object)Activator.CreateInstance(t, true);
			CopyFields(original, copy, map, 0);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.DeclaringType == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children"))
						continue;
					if (t.Assembly != engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.FieldType.IsInterface || f.FieldType == typeof(object)))
						continue;
					object value;
					if (TryCopy(f.GetValue(source), f.FieldType, map, depth, out value))
						f.SetValue(target, value);
				}
		}

		static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, int depth, out object copy)
		{
			// A null field value is copied as null, even for a [Serializable] class of the game's;
			// Unity's serializer has no null for such classes and gives the copy a new instance.
			copy = v;
			if (typeof(Delegate).IsAssignableFrom(type) || depth > 10)
				return false;
			// A [Serializable] struct of the game's is copied field by field, as a class is.
			if (v == null || v is string || v.GetType().IsValueType && (v.GetType().Assembly == engine || v.GetType().Assembly == typeof(object).Assembly
				|| v.GetType().IsEnum || !v.GetType().IsDefined(typeof(SerializableAttribute), false)))
				return true;
			Object o = v as Object;
			if (o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					copy = mapped;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsArray || vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = vt.IsArray ? vt.GetElementType() : vt.GetGenericArguments()[0];
				if (typeof(Delegate).IsAssignableFrom(et))
					return false;
				IList src = (IList)v;
				IList list = vt.IsArray ? (IList)Array.CreateInstance(et, src.Count) : (IList)Activator.CreateInstance(vt);
				for (int i = 0; i < src.Count; i++)
				{
					object e;
					// A nested collection, such as a List of arrays or a jagged array, is copied
					// element by element here; Unity does not serialize these, so its copy keeps
					// the field's initial value.
					TryCopy(src[i], et, map, depth + 1, out e);
					if (vt.IsArray)
						list[i] = e;
					else
						list.Add(e);
				}
				copy = list;
				return true;
			}
			bool plain = vt.Assembly == engine || vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly && !(vt.Namespace ?? "").StartsWith("System");
			if (!plain || !vt.IsValueType && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return false;
			copy = Activator.CreateInstance(vt, true);
			CopyFields(v, copy, map, depth + 1);
			return true;
		}
	}
}
