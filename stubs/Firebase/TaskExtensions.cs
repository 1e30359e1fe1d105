/*
 * Stand-in for the Firebase core SDK's task extensions: ContinueWithOnMainThread runs the
 * continuation on the main loop at the start of a later frame, as the SDK runs it on Unity's main
 * thread.
 */
using System;
using System.Threading.Tasks;

namespace Firebase.Extensions
{
    public static class TaskExtensions
    {
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(continuation, UnityEngine.Loop.scheduler);
        }
    }
}
