using System.Collections;
using System.Collections.Generic;

namespace Atlas
{
    /// <summary>
    /// Runs the queued coroutines one after another.
    /// </summary>
    public class SerialYield : IEnumerator
    {
        private readonly Queue<IEnumerator> queue;

        public SerialYield(Queue<IEnumerator> queue)
        {
            this.queue = queue;
        }

        public object Current { get; private set; }

        public bool MoveNext()
        {
            if (queue.Count == 0)
            {
                return false;
            }
            Current = queue.Dequeue();
            return true;
        }

        public void Reset()
        {
        }
    }
}
