// Stand-in for the game engine's frame loop (UnityEngine): time, coroutines and the host calls
// that the example and the tests use to run frames and to send pointer and collision events.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Plain public fields that EngineLoop.Step writes each frame. In Unity, Time.deltaTime and
        /// Time.time are read-only properties.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeAt;
        internal bool done;

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Scene.now + 1e-6 >= resumeAt;
                case WWW www: return !endOfFrame && www.isDone;
                case Coroutine other: return !endOfFrame && other.done;
                default: return !endOfFrame;
            }
        }

        /// <summary>
        /// Runs the routine to its next yield; a yielded IEnumerator runs nested.
        /// </summary>
        internal void Advance()
        {
            bool failed = true;
            Scene.Guard(() =>
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    waitingFor = top.Current;
                    if (waitingFor is WaitForSeconds wait)
                    {
                        resumeAt = Scene.now + wait.seconds;
                    }
                    failed = false;
                    return;
                }
                failed = false;
            });
            if (failed || stack.Count == 0)
            {
                done = true;
                Scene.coroutines.Remove(this);
            }
        }
    }

    /// <summary>
    /// The host's side of the engine: what the example and the tests call.
    /// </summary>
    public static class EngineLoop
    {
        public static IEnumerable<GameObject> Objects
        {
            get { return Scene.objects.ToList(); }
        }

        /// <summary>
        /// The first active object of that name, else the first of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.ActiveObjects().FirstOrDefault(o => o.name == name) ?? Scene.objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// One frame: Start and Update of active components, repeated invokes, coroutines, tweens.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Scene.now += deltaTime;
            Time.time = (float)Scene.now;
            foreach (MonoBehaviour mb in Behaviours().Where(b => !b.started))
            {
                mb.started = true;
                Scene.Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                Scene.Send(mb, "Update");
            }
            foreach (Scene.Invoke invoke in Scene.invokes.ToList())
            {
                while (invoke.owner != null && invoke.owner.gameObject.activeInHierarchy && invoke.next <= Scene.now + 1e-6 && Scene.invokes.Contains(invoke))
                {
                    invoke.next += invoke.rate;
                    Scene.Send(invoke.owner, invoke.method);
                }
            }
            ResumeCoroutines(false);
            DG.Tweening.Tween.TickAll(deltaTime);
            ResumeCoroutines(true);
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Scene.ActiveObjects().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in Scene.coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    Scene.coroutines.Remove(co);
                }
                else if (co.Ready(endOfFrame))
                {
                    co.Advance();
                }
            }
        }

        /// <summary>
        /// A pointer down, up or click on an object, to each of its components that takes it.
        /// </summary>
        public static void Pointer(GameObject target, string kind)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            PointerEventData data = new PointerEventData { pointerPress = target };
            // Every component of the target gets the event, whether it is enabled or not, and the
            // target's parents never get it. Unity's event system skips components that are not
            // active and enabled, and it passes a pointer event that the target does not handle up
            // to the nearest parent that does.
            foreach (Component c in target.components.ToList())
            {
                Scene.Guard(() =>
                {
                    if (kind == "down" && c is IPointerDownHandler down)
                    {
                        down.OnPointerDown(data);
                    }
                    else if (kind == "up" && c is IPointerUpHandler up)
                    {
                        up.OnPointerUp(data);
                    }
                    else if (kind == "click" && c is IPointerClickHandler click)
                    {
                        click.OnPointerClick(data);
                    }
                });
            }
        }

        /// <summary>
        /// A collision between two objects: each one's components hear of the other.
        /// </summary>
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (MonoBehaviour mb in a.components.OfType<MonoBehaviour>().ToList())
            {
                Scene.Send(mb, "OnCollisionEnter", new Collision { gameObject = b });
            }
            foreach (MonoBehaviour mb in b.components.OfType<MonoBehaviour>().ToList())
            {
                Scene.Send(mb, "OnCollisionEnter", new Collision { gameObject = a });
            }
        }
    }
}
