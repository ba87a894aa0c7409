// Stands in for Unity (not on these machines): objects, components, the transform hierarchy and messages.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, and any other Object fails the cast, while
			// Unity's Instantiate also copies a component with its object.
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float seconds = 0) {
			Engine.destroys.Add((obj, Time.time + seconds));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Animation animation => GetComponent<Animation>();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method on every script of this object that has it, public or private.
		public void SendMessage(string method, object value = null) {
			if (!Engine.Send(this, method, value))
				Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		/// <summary>
		/// A name with slashes is taken literally here and matches only a direct child, while
		/// Unity's FindChild follows it as a path down the children.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		public void Rotate(float x, float y, float z) {
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 angles) => Rotate(angles.x, angles.y, angles.z);
	}
}
