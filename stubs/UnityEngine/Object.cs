// A plain stand-in for the Unity engine, not Unity itself: objects, components and transforms,
// as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The scripts destroy at once: t is always 0 there.
        public static void Destroy(Object obj, float t = 0)
        {
            ((GameObject)obj).Leave();
        }

        /// <summary>
        /// Only the object's own components are shallow-copied; unlike Unity, its children are not
        /// cloned.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var component in original.components)
                if (!(component is Transform)) copy.Attach((Component)component.MemberwiseClone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        internal bool live => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.live);

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.started = false;
                Host.behaviours.Add(behaviour);
            }
            return component;
        }

        /// <summary>
        /// Destroy ends here, taking the object and its children out at once, whereas Unity waits
        /// until after the frame's Update loop. Passing a component rather than a GameObject to
        /// Destroy fails its cast here, whereas Unity removes just that component.
        /// </summary>
        internal void Leave()
        {
            destroyed = true;
            Host.objects.Remove(this);
            foreach (Transform child in transform) child.gameObject.Leave();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Host.Start(routine, this);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        /// <summary>
        /// position and rotation have no setters here, unlike Unity's Transform.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
