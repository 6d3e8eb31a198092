/*
 * Empties a ConcurrentQueue through an extension method that dequeues until nothing remains.
 */
using System.Collections.Concurrent;

internal static class ConcurrentQueueExtensions
{
    public static void Clear<T>(this ConcurrentQueue<T> queue)
    {
        // Stops at the first failed dequeue, once the queue appears empty.
        while (queue.TryDequeue(out _)) { }
    }
}
