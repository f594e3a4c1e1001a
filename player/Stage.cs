using System;
using System.Reflection;
using UnityEngine;

// Plays the scene file's part: builds a component's object with its inspector fields filled
// (GameObject, components and arrays of them: new child objects named after the field), as a scene
// holds them before the object wakes, and registers it in the scene's GameObjectProvider.
public static class Stage {
	public static T Make<T> (string name = null, bool active = true) where T : Component {
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		Wire(c, 2);
		if (GameObjectProvider.Instance != null)
			GameObjectProvider.Instance.objects.Add(go);
		if (active)
			go.SetActive(true);
		return c;
	}

	static void Wire (Component c, int depth) {
		if (depth == 0 || c.GetType().Assembly != typeof(DataClass).Assembly)
			return;
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null)
					continue;
				Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract)
					continue;
				int n = f.FieldType.IsArray ? 3 : 1;
				Array a = Array.CreateInstance(ft, n);
				for (int i = 0; i < n; i++)
					a.SetValue(Child(c.transform, f.Name + (f.FieldType.IsArray ? i.ToString() : ""), ft, depth), i);
				f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
			}
	}

	static object Child (Transform parent, string name, Type t, int depth) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		if (t == typeof(GameObject))
			return go;
		if (t == typeof(Transform) || t == typeof(RectTransform))
			return go.transform;
		Component c = go.AddComponent(t);
		Wire(c, depth - 1);
		return c;
	}
}
