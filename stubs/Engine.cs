// Stand-in for the game engine's core (UnityEngine): objects and components, scenes, frames,
// Invoke and coroutines, input, the camera and ray casts. It draws nothing. Engine is the host's
// side of it: the scene builders, the frame loop and a reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.Root(target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        /// <summary>
        /// Destroy acts at once here, taking a GameObject and its children out of the frame loop.
        /// Unity delays the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject go)
            {
                Engine.Remove(go);
            }
            target.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // The argument is cast to GameObject here, so a component cannot be cloned. Unity
            // clones the component's whole object and returns the copied component.
            return (T)(Object)Engine.Clone((GameObject)(Object)original, null);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // SetActive only sets the flag here. Unity also calls OnEnable or OnDisable on the
            // affected behaviours.
            activeSelf = value;
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included here, while Unity's GetComponentsInChildren without
            // arguments skips inactive objects.
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // Awake is not called on adding here but at the next frame or level load. Unity calls
            // it at once when the object is active.
            component.name = name;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step((this, routine, 0f));
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            // World position is just the sum of local positions here. Unity also applies parent
            // rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 kept = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = kept;
            }
        }
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        public static bool quit;
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, float resume)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static object pendingLevel;

        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            invokes.Clear();
            routines.Clear();
            pendingLevel = null;
            quit = false;
            Time.time = 0;
            Input.Clear();
            Advertisement.ready = true;
            Advertisement.result = ShowResult.Finished;
            Social.localUser = new LocalUser();
            Social.boards.Clear();
            AndroidCamera.instance = new AndroidCamera();
            Debug.exceptions.Clear();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.Delete(Debug.logPath);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Awaken(b);
                    if (!b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                    Send(b, "Update");
                }
            }
            foreach (var call in invokes.Where(c => c.due <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed)
                {
                    Send(call.target, call.method);
                }
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.resume <= Time.time + 0.0001f)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }
            Input.Clear();
            if (pendingLevel != null)
            {
                Load();
            }
        }

        public static void MakePrefab(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
            }
        }

        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void Step((MonoBehaviour owner, IEnumerator routine, float resume) r)
        {
            bool more = false;
            Guard(() => more = r.routine.MoveNext());
            if (more)
            {
                WaitForSeconds wait = r.routine.Current as WaitForSeconds;
                routines.Add((r.owner, r.routine, Time.time + (wait == null ? Time.deltaTime / 2 : wait.seconds)));
            }
        }

        internal static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        internal static void Remove(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component component = (Component)c.Copy();
                component.gameObject = copy;
                if (component is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(component);
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Awaken(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static void Send(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                Guard(() => m.Invoke(b, null));
            }
        }

        static void Load()
        {
            int index = pendingLevel is string name ? scenes.FindIndex(s => s.Key == name) : (int)pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.Where(o => !Root(o).kept).ToList())
            {
                Remove(go);
            }
            Application.loadedLevel = index;
            scenes[index].Value();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                Awaken(b);
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel = -1;
        public static string persistentDataPath = "saves";

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void Quit()
        {
            // Quit only sets the flag the host loop checks. Unity closes the running player.
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            // OpenURL only prints the address here instead of opening it as Unity does.
            Console.WriteLine("(browser opens) " + url);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 30;
    }

    public static class Screen
    {
        public static int width = 320;
        public static int height = 512;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static List<KeyCode> keys = new List<KeyCode>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        internal static void Clear()
        {
            touches.Clear();
            mouseDown = false;
            keys.Clear();
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // Camera.main is the first object with a Camera here, whatever its tag. Unity returns
            // the first enabled camera tagged MainCamera.
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float unit
        {
            get { return orthographicSize * 2 / Screen.height; }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 c = transform.position;
            Ray ray = new Ray();
            // Rays are always orthographic and point along +z here. A Unity camera casts
            // perspective rays unless it is set to orthographic.
            ray.origin = new Vector3(c.x + (point.x - Screen.width / 2f) * unit, c.y + (point.y - Screen.height / 2f) * unit, c.z);
            ray.direction = new Vector3(0, 0, 1);
            return ray;
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3((point.x - c.x) / unit + Screen.width / 2f, (point.y - c.y) / unit + Screen.height / 2f, point.z - c.z);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            // Only enabled BoxColliders are tested, as unscaled axis-aligned boxes, and the ray's
            // direction is ignored. Unity tests every collider type along the ray.
            foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled))
            {
                Vector3 c = box.transform.position;
                float distance = c.z - box.size.z / 2 - ray.origin.z;
                if (Mathf.Abs(ray.origin.x - c.x) <= box.size.x / 2 && Mathf.Abs(ray.origin.y - c.y) <= box.size.y / 2 && distance >= 0 && distance <= maxDistance)
                {
                    hit.collider = box;
                    maxDistance = distance;
                }
            }
            return hit.collider != null;
        }
    }
}
