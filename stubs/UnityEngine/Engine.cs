// Stand-in for the Unity engine's scene and frame loop. The host (the example, a test) builds the
// scene, sets the input and runs the frames; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>The objects in the scene, children included, in the order they joined it.</summary>
        public static IReadOnlyList<GameObject> Scene => scene;

        /// <summary>An object outside the scene, to be cloned by Instantiate: it gets no calls and no ray hits.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Empties the scene and the input, as a newly loaded scene.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            Input.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>
        /// One frame: bodies move by their velocity, then Start for behaviours that have not started,
        /// Update, one step of each coroutine started before this frame, LateUpdate.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var running = coroutines.ToList();
            foreach (var body in Live<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * deltaTime;

            foreach (var behaviour in Live<Behaviour>().Where(b => !b.started))
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
            foreach (var behaviour in Live<Behaviour>().Where(b => b.started))
                if (Runs(behaviour))
                    Invoke(behaviour, "Update");
            foreach (var coroutine in running)
                if (coroutine.owner.gameObject.inScene && coroutine.owner.gameObject.activeInHierarchy && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            foreach (var behaviour in Live<Behaviour>().Where(b => b.started))
                if (Runs(behaviour))
                    Invoke(behaviour, "LateUpdate");
            Input.EndFrame();
        }

        static List<T> Live<T>() => scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static bool Runs(Behaviour behaviour) =>
            behaviour.enabled && behaviour.gameObject.inScene && behaviour.gameObject.activeInHierarchy;

        internal static void Invoke(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
