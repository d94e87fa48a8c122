/*
 * Holds commands under one lock, so enqueue, dequeue and clear can be called from different
 * threads.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.CommandQueue
{
    public class CommandQueue : ICommandQueue
    {
        private readonly List<Command> commands = new List<Command>();
        private readonly object commandLocker = new object();

        /// <summary>
        /// Returns and removes every command with the given ID, in enqueue order, as one step under
        /// the lock. With no match, it returns an empty list and the queue is unchanged.
        /// </summary>
        public List<Command> Dequeue(string id)
        {
            lock (commandLocker)
            {
                var result = commands.Where(c => c.ID == id).ToList();
                commands.RemoveAll(c => c.ID == id);
                return result;
            }
        }

        public void Enqueue(Command command)
        {
            lock (commandLocker)
            {
                commands.Add(command);
            }
        }

        public void Clear()
        {
            lock (commandLocker)
            {
                commands.Clear();
            }
        }
    }
}
