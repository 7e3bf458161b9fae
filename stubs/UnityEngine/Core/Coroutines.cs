// Stand-in for the Unity engine (UnityEngine): coroutines and yield instructions. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object wait;
        int yieldFrame;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        bool Ready()
        {
            if (Time.frameCount <= yieldFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.timeExact >= until - 1e-6;
                case AsyncOperation a: return a.isDone;
                case Coroutine co: return co.done;
                default: return true;
            }
        }

        internal void Tick() { if (!done && Ready()) Advance(); }

        internal void Advance()
        {
            while (!done)
            {
                if (owner.destroyed) { Finish(); return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex.ToString()); Finish(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator e) { stack.Push(e); continue; }
                if (cur is Coroutine co && co.done) continue;
                wait = cur;
                yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds ws) until = Time.timeExact + ws.seconds;
                return;
            }
        }

        void Finish() { done = true; owner.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public virtual bool isDone { get { return done; } }
        /// <summary>
        /// Unlike Unity, where progress rises through values in between, this stub reports only 0
        /// until the operation is marked done and 1 after.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        internal void Complete() { done = true; }
    }
}
