// Stand-in for the Unity engine: only what src/ calls and what example/ needs to do the engine's part.
// Coroutines run to their end at once, WWW sends real HTTP, scenes are only printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine {
	public class Object {
		static readonly List<GameObject> vivos = new List<GameObject>();
		internal static void Registrar(GameObject o) { vivos.Add(o); }

		// The newest object first, so that the scene laid out last is the one found.
		public static T FindObjectOfType<T>() {
			// Inactive objects are searched too, unlike Unity, which skips them by default.
			for (int i = vivos.Count - 1; i >= 0; i--) {
				T c = vivos[i].GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Instantiate(GameObject original, Transform parent) {
			GameObject copia = new GameObject(original.name);
			copia.SetActive(original.activeSelf);
			copia.transform.position = original.transform.position;
			foreach (Component c in original.componentes)
				if (!(c is Transform)) copia.Agregar(c.Copiar());
			foreach (Transform hijo in original.transform) Instantiate(hijo.gameObject, copia.transform);
			copia.transform.SetParent(parent);
			return copia;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		internal Component Copiar() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator rutina) {
			try {
				while (rutina.MoveNext()) { }
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> componentes = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Agregar(transform);
			Registrar(this);
		}

		internal void Agregar(Component c) {
			c.gameObject = this;
			componentes.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Agregar(c);
			return c;
		}

		public T GetComponent<T>() { return componentes.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		// Calls the method of that name on every component, private ones too, with the value
		// converted to its parameter's type.
		public void SendMessage(string methodName, object value = null) {
			// A method that no component has is passed over silently, unlike Unity's default,
			// which logs an error.
			foreach (Component c in componentes.ToArray()) {
				var m = c.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				if (m == null) continue;
				var p = m.GetParameters();
				m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType) });
			}
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		readonly List<Transform> hijos = new List<Transform>();

		/// <summary>
		/// The child stays in its old parent's list and keeps its position, unlike Unity, which
		/// moves it.
		/// </summary>
		public void SetParent(Transform parent) { parent.hijos.Add(this); }

		public Transform Find(string n) {
			Transform t = this;
			foreach (string parte in n.Split('/')) {
				t = t.hijos.Find(h => h.gameObject.name == parte);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return hijos.GetEnumerator(); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WWW {
		static readonly HttpClient cliente = new HttpClient();
		public string text;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			var pedido = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) pedido.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
					if (h.Key == "Content-Type") pedido.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					else pedido.Headers.TryAddWithoutValidation(h.Key, h.Value);
			// The constructor blocks until the response is read, unlike Unity, whose WWW completes
			// later.
			text = cliente.Send(pedido).Content.ReadAsStringAsync().Result;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory, unlike Unity, which saves them between runs.
		/// </summary>
		static readonly Dictionary<string, int> valores = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) {
			int v;
			return valores.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { valores[key] = value; }
	}

	public static class Application {
		public static void LoadLevel(string name) { Console.WriteLine("LoadLevel: " + name); }
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { Console.WriteLine("LoadScene: " + sceneName); }
	}
}

namespace UnityEngine.EventSystems {
	// Only a `using` in src/ names this namespace.
	class EventSystem { }
}
