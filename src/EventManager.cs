using System;
using System.Collections.Generic;

namespace Game.EventManagement
{
    public class Event
    {
        public Event(string type)
        {
            Type = type;
        }

        public string Type { get; }
    }

    public interface IEventManager
    {
        void AddListener(Action<Event> listener);
        void Queue(Event evt);
        void Trigger(Event evt);
        void ProcessQueue();
    }

    public class EventManager : IEventManager
    {
        public void AddListener(Action<Event> listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// Keeps the event until the next ProcessQueue.
        /// </summary>
        public void Queue(Event evt)
        {
            queue.Enqueue(evt);
        }

        /// <summary>
        /// Hands the event to every listener at once.
        /// </summary>
        public void Trigger(Event evt)
        {
            foreach (Action<Event> listener in listeners)
                listener(evt);
        }

        /// <summary>
        /// Hands on the queued events in the order they were queued.
        /// </summary>
        public void ProcessQueue()
        {
            while (queue.Count > 0)
                Trigger(queue.Dequeue());
        }

        private List<Action<Event>> listeners = new List<Action<Event>>();
        private Queue<Event> queue = new Queue<Event>();
    }
}
