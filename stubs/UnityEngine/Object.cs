// Stands in for the Unity engine: Object, Component, Transform and GameObject, with the scene's part of the life cycle.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;
		private readonly int id = ++lastId;

		public virtual string name { get; set; }

		public int GetInstanceID()
		{
			return id;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// position and rotation are plain fields with no parent here, unlike Unity's Transform,
		/// where world values follow the parent's.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		/// <summary>
		/// activeSelf is internal here, unlike Unity, where scripts can read it.
		/// </summary>
		internal bool activeSelf { get; private set; }

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;

			if(behaviour != null)
			{
				PlayerLoop.behaviours.Add(behaviour);

				if(activeSelf)
				{
					behaviour.enable();
				}
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
			{
				if(component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if(value == activeSelf)
			{
				return;
			}
			activeSelf = value;

			foreach(Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;

				if(behaviour != null && value)
				{
					behaviour.enable();
				}
				else if(behaviour != null)
				{
					behaviour.call("OnDisable");
				}
			}
		}
	}
}
