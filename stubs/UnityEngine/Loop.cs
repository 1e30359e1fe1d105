/*
 * Stand-in for Unity's player loop (not a Unity type): the objects of the loaded scene, the
 * lifecycle messages found by name, the frame order (queued task continuations, Start,
 * FixedUpdate, Update, coroutines, OnGUI, end of frame), deferred destroys and scene switches,
 * and the main-thread TaskScheduler under which all script code runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Loop drives each frame in a fixed order (queued work, Start, FixedUpdate, Update,
    /// coroutines, OnGUI, end-of-frame coroutines, deferred destroys, async load steps, scene
    /// switch). Components are woken through the Awake and OnEnable calls in Wake, and torn down
    /// through DestroyComponent, which also stops their coroutines. FixedUpdate runs at most once
    /// per frame, and only while timeScale is above zero, unlike Unity, which runs it zero or
    /// several times per frame to keep pace with fixedDeltaTime. An async load gains 0.3 progress
    /// per frame rather than following real loading.
    /// </summary>
    static class Loop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly MainThreadScheduler scheduler = new MainThreadScheduler();
        internal static bool building;
        internal static string pendingScene;
        internal static string activeScene = "";

        internal static void ResetStub()
        {
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            loads.Clear();
            scheduler.Clear();
            building = false;
            pendingScene = null;
            activeScene = "";
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Active()
        {
            return objects.Where(go => go.Live && go.activeInHierarchy).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls a lifecycle message if the component declares it; an exception is logged.</summary>
        internal static void Send(Component component, string message)
        {
            MethodInfo method = FindMethod(component.GetType(), message);
            if (method == null)
            {
                return;
            }
            Guard(() =>
            {
                object result = method.Invoke(component, null);
                if (result is IEnumerator routine && component is MonoBehaviour mono)
                {
                    mono.StartCoroutine(routine);
                }
            });
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Wake(Component component)
        {
            if (component.destroyed)
            {
                return;
            }
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            if (!component.destroyed && !component.enabledCalled && (!(component is Behaviour b) || b.enabled) && component.gameObject.activeInHierarchy)
            {
                Enable(component);
            }
        }

        internal static void Enable(Component component)
        {
            component.enabledCalled = true;
            Send(component, "OnEnable");
        }

        internal static void Disable(Component component)
        {
            component.enabledCalled = false;
            Send(component, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToList())
            {
                Wake(component);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component component in go.components.ToList())
            {
                if (component.enabledCalled)
                {
                    Disable(component);
                }
            }
            foreach (Coroutine co in coroutines.Where(c => c.owner.gameObject == go))
            {
                co.done = true;
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj)
            {
                toDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component component in t.gameObject.components.ToList())
                    {
                        DestroyComponent(component);
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component component)
        {
            if (component.destroyed)
            {
                return;
            }
            if (component.enabledCalled)
            {
                Disable(component);
            }
            if (component.awoken)
            {
                Send(component, "OnDestroy");
            }
            component.destroyed = true;
            foreach (Coroutine co in coroutines.Where(c => c.owner == component))
            {
                co.done = true;
            }
        }

        /// <summary>Runs one frame as a task on the main-thread scheduler, so ContinueWith in scripts queues onto it.</summary>
        internal static void Frame(Action uiEvent)
        {
            Task frame = new Task(() => Step(uiEvent));
            frame.RunSynchronously(scheduler);
            if (frame.IsFaulted)
            {
                throw frame.Exception.InnerException;
            }
        }

        static void Step(Action uiEvent)
        {
            Time.Advance();
            scheduler.RunQueued();

            List<Component> live = LiveComponents();
            foreach (Component component in live)
            {
                if (component.enabledCalled && !component.started && !component.destroyed)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            if (uiEvent != null)
            {
                Guard(uiEvent);
            }
            if (Time.timeScale > 0)
            {
                Phase("FixedUpdate");
            }
            Phase("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && !(co.wait is WaitForEndOfFrame) && co.Ready())
                {
                    co.Advance();
                }
            }
            Phase("OnGUI");

            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.wait is WaitForEndOfFrame)
                {
                    co.Advance();
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Object obj in toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            toDestroy.Clear();
            foreach (AsyncOperation load in loads.ToList())
            {
                if (load.progress >= 0.9f)
                {
                    pendingScene = load.sceneName;
                }
                else
                {
                    load.progress = Math.Min(0.9f, load.progress + 0.3f);
                }
            }
            SwitchScene();
        }

        static List<Component> LiveComponents()
        {
            return objects.Where(go => go.Live && go.activeInHierarchy).SelectMany(go => go.components).ToList();
        }

        static void Phase(string message)
        {
            foreach (Component component in LiveComponents())
            {
                if (component.enabledCalled && component.started && !component.destroyed && component.gameObject.activeInHierarchy)
                {
                    Send(component, message);
                }
            }
        }

        /// <summary>Switches to the pending scene: drops every object not kept, builds the new scene, then wakes it.</summary>
        internal static void SwitchScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (name == null)
            {
                return;
            }
            if (!Engine.HasScene(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList())
            {
                DestroyNow(go);
            }
            coroutines.RemoveAll(co => co.done || !co.owner);
            foreach (AsyncOperation load in loads.Where(l => l.sceneName == name).ToList())
            {
                load.progress = 1f;
                load.isDone = true;
                loads.Remove(load);
            }
            activeScene = name;
            Time.timeSinceLevelLoad = 0;
            int first = objects.Count;
            building = true;
            try
            {
                Engine.Build(name);
            }
            finally
            {
                building = false;
            }
            Engine.Log("Scene: " + name);
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                if (go.Live && go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }
    }

    /// <summary>Runs queued tasks (script continuations, stand-in callbacks) on the main loop at the start of a frame.</summary>
    sealed class MainThreadScheduler : TaskScheduler
    {
        readonly List<Task> queue = new List<Task>();

        protected override void QueueTask(Task task)
        {
            lock (queue)
            {
                queue.Add(task);
            }
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return !taskWasPreviouslyQueued && TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (queue)
            {
                return queue.ToList();
            }
        }

        internal void Post(Action action)
        {
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, this);
        }

        internal void Clear()
        {
            lock (queue)
            {
                queue.Clear();
            }
        }

        internal void RunQueued()
        {
            List<Task> now;
            lock (queue)
            {
                now = queue.ToList();
                queue.Clear();
            }
            foreach (Task task in now)
            {
                TryExecuteTask(task);
                if (task.IsFaulted)
                {
                    Debug.LogException(task.Exception.InnerException);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        int yieldFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            switch (wait)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeTime;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine nested:
                    return nested.done;
                default:
                    return Time.frameCount > yieldFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                wait = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds seconds)
                {
                    resumeTime = Time.time + seconds.seconds;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Only progress and isDone exist here, unlike Unity's AsyncOperation, which also has
    /// allowSceneActivation, priority and a completed event. Without allowSceneActivation, a load
    /// cannot be held at 0.9: it always switches once it gets there.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Loop.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // Progress moves in fixed steps, unlike Unity, where it follows real loading. Starting
            // from 0, three frames take it to 0.3, 0.6 and 0.9. On the fourth frame the load is at
            // 0.9, so that frame's scene switch runs it and sets progress to 1 and isDone to true.
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Loop.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            // Before any scene has switched, this gives a Scene whose name is the empty string,
            // while a Unity player always has a loaded scene.
            return new Scene { name = Loop.activeScene };
        }
    }
}
