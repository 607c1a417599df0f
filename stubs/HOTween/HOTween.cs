// Stand-in for the HOTween tweening plug-in: a tween moves a field or property of its target over time.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// This stub has only four ease types, while HOTween offers many more, such as EaseOutExpo and
    /// the elastic and bounce curves.
    /// </summary>
    public enum EaseType
    {
        Linear,
        EaseInSine,
        EaseOutQuad,
        EaseOutQuart
    }

    public enum UpdateType
    {
        Update,
        TimeScaleIndependentUpdate
    }

    public static class HOTween
    {
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return TweenRunner.Add(new Tweener(target, duration, parms, false));
        }

        /// <summary>
        /// Starts the target at the given values and tweens it back to where it was.
        /// </summary>
        public static Tweener From(object target, float duration, TweenParms parms)
        {
            return TweenRunner.Add(new Tweener(target, duration, parms, true));
        }

        public static void Kill(object target)
        {
            TweenRunner.Kill(target);
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal UpdateType updateType;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        /// <summary>
        /// The number of loops, -1 for ever.
        /// </summary>
        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms UpdateType(UpdateType updateType)
        {
            this.updateType = updateType;
            return this;
        }
    }

    public class Tweener
    {
        private readonly float _duration;
        private readonly TweenParms _parms;
        private readonly MemberInfo[] _members;
        private readonly object[] _start;
        private readonly object[] _end;
        private float _elapsed;

        internal readonly object target;
        internal bool isComplete;

        internal Tweener(object target, float duration, TweenParms parms, bool from)
        {
            this.target = target;
            _duration = duration;
            _parms = parms;
            int count = parms.props.Count;
            _members = new MemberInfo[count];
            _start = new object[count];
            _end = new object[count];
            for (int i = 0; i < count; ++i)
            {
                _members[i] = (MemberInfo)target.GetType().GetField(parms.props[i].Key) ??
                              target.GetType().GetProperty(parms.props[i].Key);
                object current = GetValue(i);
                _start[i] = from ? parms.props[i].Value : current;
                _end[i] = from ? current : parms.props[i].Value;
                if (from)
                {
                    SetValue(i, _start[i]);
                }
            }
        }

        internal bool TimeScaleIndependent
        {
            get { return _parms.updateType == UpdateType.TimeScaleIndependentUpdate; }
        }

        public IEnumerator WaitForCompletion()
        {
            while (!isComplete)
            {
                yield return null;
            }
        }

        internal void Update(float deltaTime)
        {
            _elapsed += deltaTime;
            int loop = (int)(_elapsed / _duration);
            float t = _elapsed / _duration - loop;
            isComplete = _parms.loops >= 0 && loop >= _parms.loops;
            if (isComplete)
            {
                loop = _parms.loops - 1;
                t = 1.0f;
            }
            if (_parms.loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1.0f - t;
            }
            t = Ease(t);
            for (int i = 0; i < _members.Length; ++i)
            {
                SetValue(i, Interpolate(_start[i], _end[i], t));
            }
        }

        private float Ease(float t)
        {
            switch (_parms.easeType)
            {
                case EaseType.EaseInSine:
                    return 1.0f - (float)System.Math.Cos(t * System.Math.PI / 2.0);
                case EaseType.EaseOutQuad:
                    return 1.0f - (1.0f - t) * (1.0f - t);
                case EaseType.EaseOutQuart:
                    return 1.0f - (float)System.Math.Pow(1.0f - t, 4.0);
                default:
                    return t;
            }
        }

        private static object Interpolate(object from, object to, float t)
        {
            if (from is Vector3)
            {
                return Vector3.Lerp((Vector3)from, (Vector3)to, t);
            }
            if (from is Color)
            {
                return Color.Lerp((Color)from, (Color)to, t);
            }
            // This stub tweens only Vector3, Color and float values, and any other type fails at
            // the float cast, unlike HOTween, which also tweens ints, Vector2s, Quaternions, Rects
            // and more.
            return (float)from + ((float)to - (float)from) * t;
        }

        private object GetValue(int i)
        {
            FieldInfo field = _members[i] as FieldInfo;
            return field != null ? field.GetValue(target) : ((PropertyInfo)_members[i]).GetValue(target);
        }

        private void SetValue(int i, object value)
        {
            FieldInfo field = _members[i] as FieldInfo;
            if (field != null)
            {
                field.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)_members[i]).SetValue(target, value);
            }
        }
    }
}

namespace Holoville.HOTween.Core
{
    /// <summary>
    /// Runs every tween once a frame, on an object that outlives scene loads.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tweener> _tweens = new List<Tweener>();
        private static TweenRunner _instance;
        private float _lastRealtime;

        internal static Tweener Add(Tweener tweener)
        {
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("HOTween");
                Object.DontDestroyOnLoad(gameObject);
                _instance = gameObject.AddComponent<TweenRunner>();
                _instance._lastRealtime = Time.realtimeSinceStartup;
            }
            _tweens.Add(tweener);
            return tweener;
        }

        internal static void Kill(object target)
        {
            _tweens.RemoveAll(t => t.target == target);
        }

        private void Update()
        {
            float realDeltaTime = Time.realtimeSinceStartup - _lastRealtime;
            _lastRealtime = Time.realtimeSinceStartup;
            foreach (Tweener tweener in _tweens.ToArray())
            {
                Object unityObject = tweener.target as Object;
                if (unityObject == null || !unityObject.destroyed)
                {
                    tweener.Update(tweener.TimeScaleIndependent ? realDeltaTime : Time.deltaTime);
                }
                if (tweener.isComplete || (unityObject != null && unityObject.destroyed))
                {
                    _tweens.Remove(tweener);
                }
            }
        }
    }
}
