// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour, whose
// messages (Awake, OnEnable, Start, Update, ...) the engine calls, and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized]
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        internal override string GetName()
        {
            return _gameObject.name;
        }

        internal override void SetName(string value)
        {
            _gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        [NonSerialized]
        internal bool _awakeCalled;

        [NonSerialized]
        internal bool _onEnableCalled;

        [NonSerialized]
        internal bool _startCalled;

        [NonSerialized]
        internal bool _destroying;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.RefreshBehaviour(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Only StartCoroutine(IEnumerator) exists here, without Unity's StopCoroutine or
    /// StopAllCoroutines, so a coroutine stops early only on an exception, deactivation or
    /// destruction.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject._live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it
    // waits for before its next step.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private int _resumeFrame;
        private float _resumeTime;
        private bool _endOfFrame;
        private Coroutine _waitFor;
        internal bool Finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            Finished = true;
            _stack.Clear();
            Engine.Coroutines.Remove(this);
        }

        internal bool IsReady(bool endOfFramePhase)
        {
            if (Finished || _endOfFrame != endOfFramePhase || Time.frameCount < _resumeFrame || Time.time < _resumeTime)
            {
                return false;
            }
            return _waitFor == null || _waitFor.Finished;
        }

        internal void Step()
        {
            _waitFor = null;
            _endOfFrame = false;
            _resumeTime = 0f;
            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Finished)
                {
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other)
                {
                    if (other.Finished)
                    {
                        continue;
                    }
                    _waitFor = other;
                    _resumeFrame = Time.frameCount + 1;
                    return;
                }
                if (current is WaitForEndOfFrame)
                {
                    // This resumes right after LateUpdate of this frame when yielded before the
                    // end-of-frame pass; Unity resumes after rendering, which this stub does not
                    // do.
                    _endOfFrame = true;
                    _resumeFrame = Engine.InFrame && !Engine.InEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                    return;
                }
                if (current is WaitForSeconds wait)
                {
                    _resumeTime = Time.time + wait.Seconds;
                }
                _resumeFrame = Time.frameCount + 1;
                return;
            }
            Finished = true;
            Engine.Coroutines.Remove(this);
        }
    }
}
