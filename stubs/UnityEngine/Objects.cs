// Stand-in for the Unity engine's objects, components and transforms: only the members the scripts
// and the example use. No scale; positions and rotations are kept local to the parent.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Clones the object with its components and children into the scene, then wakes the clones.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = original.Clone(original.name + "(Clone)");
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Awake();
            return clone;
        }

        /// <summary>
        /// Only a GameObject is removed here; any other object passed in is ignored, while Unity
        /// also destroys a single component.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                gameObject.Leave();
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
                Engine.scene.Add(this);
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also runs OnEnable or OnDisable and a pending Awake.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs at once here even on an inactive object, while Unity waits until the
            // object becomes active.
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Invoke(component, "Awake");
            return component;
        }

        internal GameObject Clone(string cloneName)
        {
            var clone = new GameObject(cloneName) { activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (var component in components.Skip(1))
            {
                var copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject.Clone(transform.GetChild(i).gameObject.name);
                child.transform.parent = clone.transform;
                clone.transform.children.Add(child.transform);
            }
            return clone;
        }

        internal void Awake()
        {
            foreach (var component in components.ToList())
                Engine.Invoke(component, "Awake");
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Awake();
        }

        internal void Leave()
        {
            inScene = false;
            Engine.scene.Remove(this);
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Leave();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.GetComponentInParent<T>() : found;
        }

        /// <summary>
        /// A shallow copy: lists are shared with the original and references to objects inside the
        /// cloned hierarchy still point at the originals, while Unity's Instantiate copies
        /// serialized lists and redirects such references to the clones.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal override Component Copy()
        {
            var copy = (Behaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields is ignored here, so each later step comes one frame
            // after the last, while Unity honours yielded waits.
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal N.Quaternion localRotation = N.Quaternion.Identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and rotation, as Unity's SetParent does.</summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        N.Matrix4x4 World => N.Matrix4x4.CreateFromQuaternion(localRotation) * N.Matrix4x4.CreateTranslation(localPosition.N)
            * (parent == null ? N.Matrix4x4.Identity : parent.World);

        N.Quaternion WorldRotation => parent == null ? localRotation : parent.WorldRotation * localRotation;

        public Matrix4x4 localToWorldMatrix => new Matrix4x4 { m = World };

        public Vector3 position
        {
            get => Vector3.From(World.Translation);
            set
            {
                N.Matrix4x4.Invert(parent == null ? N.Matrix4x4.Identity : parent.World, out var toLocal);
                localPosition = Vector3.From(N.Vector3.Transform(value.N, toLocal));
            }
        }

        public Quaternion rotation
        {
            get => new Quaternion { q = WorldRotation };
            set => localRotation = parent == null ? value.q : N.Quaternion.Inverse(parent.WorldRotation) * value.q;
        }

        public Vector3 forward => Vector3.From(N.Vector3.Transform(N.Vector3.UnitZ, WorldRotation));

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) =>
            position += Vector3.From(N.Vector3.Transform(new N.Vector3(x, y, z), WorldRotation));

        /// <summary>Turns about the object's own axes by Euler angles in degrees, Z then X then Y.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation *= N.Quaternion.CreateFromYawPitchRoll(yAngle * System.MathF.PI / 180, xAngle * System.MathF.PI / 180, zAngle * System.MathF.PI / 180);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }
}
