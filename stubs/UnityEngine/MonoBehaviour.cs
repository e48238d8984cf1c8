// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs the routine to its first yield at once; the frames go on with the rest.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Send(methodName), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = this;
            coroutine.routine = routine;
            coroutine.methodName = methodName;
            if (coroutine.Step()) Coroutine.running.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutine.running.FindAll(c => c.owner == this && c.methodName == methodName))
            {
                c.stopped = true;
                Coroutine.running.Remove(c);
            }
        }

        // Calls the named method, on any access level, if this behaviour has it; an exception is logged.
        internal object Send(string message, params object[] arguments)
        {
            MethodInfo method;
            if (!messages.TryGetValue((GetType(), message), out method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            try
            {
                return method == null ? null : method.Invoke(this, arguments.Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public class Coroutine
    {
        internal static List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool stopped;
        float resumeTime;
        int frame;

        // Due once its wait is over, at the earliest on the frame after its last step.
        internal bool Due()
        {
            return frame < Time.frameCount && Time.time >= resumeTime - 0.0001f;
        }

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            try
            {
                if (routine == null || !routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
            frame = Time.frameCount;
            return true;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
