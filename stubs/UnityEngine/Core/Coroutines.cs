// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): stepped by EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly System.Func<bool> predicate;
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly System.Func<bool> predicate;
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;   // the current yield value
        float resumeAt;     // for WaitForSeconds
        int yieldFrame;     // frame of the yield; null/time waits resume on a later frame

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; Root = routine; stack.Push(routine); }
        internal IEnumerator Root { get; }

        internal bool WaitsForEndOfFrame => !done && waitingOn is WaitForEndOfFrame;
        internal bool WaitsForFixedUpdate => !done && waitingOn is WaitForFixedUpdate && Time.frameCount > yieldFrame;

        // Whether the coroutine may resume in the regular (after Update) pass.
        internal bool Ready
        {
            get
            {
                if (done || Time.frameCount <= yieldFrame) return false;
                switch (waitingOn)
                {
                    case WaitForSeconds _: return Time.time >= resumeAt;
                    case Coroutine c: return c.done;
                    case WaitForEndOfFrame _: return false;
                    case WaitForFixedUpdate _: return false;
                    default: return true;
                }
            }
        }

        // Runs the routine to its next yield.
        internal void Advance()
        {
            waitingOn = null;
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy) { Stop(); return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                if (cur is Coroutine c && c.done) continue;
                waitingOn = cur;
                yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }

        void Stop()
        {
            done = true;
            owner?.coroutines.Remove(this);
            // Whoever waits on this coroutine resumes at once (as Unity).
            foreach (var co in EngineLoop.coroutines.ToArray())
                if (co.waitingOn == this && !co.done) co.Advance();
        }
    }
}
