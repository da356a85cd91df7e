// Stand-in of Unity's UnityEngine yield instructions, Coroutine and AsyncOperation for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Func<bool> waiting;
        internal int readyFrame;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone => Done();
        internal virtual bool Done() => done;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        internal int readyFrame;
        public Object asset => loaded;
        internal override bool Done() => Time.frameCount >= readyFrame;
    }
}
