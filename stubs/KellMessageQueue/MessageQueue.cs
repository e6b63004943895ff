// Stands in for the KellMessageQueue library (a named queue shared between processes, each entry the
// .NET Remoting URI of an object to hand over). Here a queue is a text file, one URI a line, at
// <temp>/KellMessageQueue/<name>; Remoting objects are reached with Activator.GetObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace KellMessageQueue
{
    public class MessageEntity
    {
        public MessageEntity(string remotingUri) { RemotingUri = remotingUri; }
        public string RemotingUri { get; private set; }
    }

    public class MessageQueue
    {
        private readonly string file;
        private List<MessageEntity> entries = new List<MessageEntity>();

        public MessageQueue(string name)
        {
            file = Path.Combine(Path.GetTempPath(), "KellMessageQueue", name);
            RefreshQueue();
        }

        public int Count { get { return entries.Count; } }

        public MessageEntity Peek() { return entries[0]; }

        /// <summary>Takes the first entry off the queue and out of its file (lines added meanwhile stay).</summary>
        public void Remove()
        {
            List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            int at = lines.FindIndex(l => l.Trim() == entries[0].RemotingUri);
            if (at >= 0) lines.RemoveAt(at);
            entries.RemoveAt(0);
            File.WriteAllLines(file, lines.ToArray());
        }

        public void RefreshQueue()
        {
            entries = File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Trim() != "").Select(l => new MessageEntity(l.Trim())).ToList() : new List<MessageEntity>();
        }
    }

    public static class RemotingObjectHelper<T>
    {
        public static T GetRemotingObject(string uri) { return (T)Activator.GetObject(typeof(T), uri); }
    }

    /// <summary>What a monitor listens to: the queue name and its listening thread.</summary>
    public class Listener<T>
    {
        public Listener(string target) { Target = target; }
        public string Target { get; set; }
        public bool IsListening { get; set; }
        public Thread ListenThread { get; set; }
    }
}
