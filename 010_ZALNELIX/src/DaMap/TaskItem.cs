using System;
using System.Threading;

namespace DaMap
{
    /// <summary>
    /// Work on a pool thread: runs the function on the data once started. The main thread polls IsCompleted and then
    /// reads Result or Exception (the function must not touch the Unity API).
    /// </summary>
    public class TaskItem<TKey, TValue>
    {
        private readonly Func<TKey, TValue> mFunc;
        private volatile bool mCompleted;

        public TaskItem(TKey data, Func<TKey, TValue> func)
        {
            Data = data;
            mFunc = func;
        }

        public TKey Data { get; private set; }
        public TValue Result { get; private set; }
        public Exception Exception { get; private set; }
        public bool IsCompleted { get { return mCompleted; } }

        public void Start()
        {
            ThreadPool.QueueUserWorkItem(Run);
        }

        private void Run(object state)
        {
            try
            {
                Result = mFunc(Data);
            }
            catch (Exception e)
            {
                Exception = e;
            }
            mCompleted = true;
        }
    }
}
