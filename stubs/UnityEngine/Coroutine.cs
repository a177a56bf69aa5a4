// Stand-in for Unity's coroutine types: YieldInstruction, WaitForSeconds, WaitForEndOfFrame and Coroutine,
// with the scheduler step that advances a routine (nested IEnumerators run to completion inside it).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool IsDone { get { return true; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal string method;
        object waiting;
        double resumeAt;
        int resumeFrame;
        bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal override bool IsDone { get { return done; } }

        /// <summary>
        /// Only the owning object counts: a script destroyed by itself while its object stays
        /// active keeps its coroutines running, whereas Unity stops them with the script.
        /// </summary>
        internal bool Alive { get { return !done && owner.gameObject != null && owner.gameObject.activeInHierarchy; } }

        internal bool Ready(bool endOfFrame)
        {
            if (endOfFrame != atEndOfFrame || FrameLoop.frame < resumeFrame) return false;
            YieldInstruction y = waiting as YieldInstruction;
            return y == null || (y is WaitForSeconds ? FrameLoop.scaledTime >= resumeAt - 1e-6 : y.IsDone);
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                waiting = y;
                atEndOfFrame = y is WaitForEndOfFrame;
                resumeFrame = atEndOfFrame && !FrameLoop.pastEndOfFrame ? FrameLoop.frame : FrameLoop.frame + 1;
                if (y is WaitForSeconds) resumeAt = FrameLoop.scaledTime + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }
}
