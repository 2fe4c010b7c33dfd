// Small working replacement for the DOTween tweening library (DG.Tweening): a tween moves a
// transform's local y linearly, ticked by the frame loop; it plays forward or backward, and its
// OnComplete fires when it reaches the end going forward.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public delegate void TweenCallback();

    public class Tween
    {
        private static readonly List<Tween> live = new List<Tween>();
        private readonly Transform target;
        private readonly float from;
        private readonly float to;
        private readonly float duration;
        private float elapsed;
        private bool playing = true;
        private bool forward = true;
        private bool autoKill = true;
        private TweenCallback onComplete;

        internal Tween(Transform target, float to, float duration)
        {
            this.target = target;
            from = target.localPosition.y;
            this.to = to;
            this.duration = duration;
            live.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetAutoKill(bool autoKillOnCompletion)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        public void Pause()
        {
            playing = false;
        }

        public void PlayForward()
        {
            forward = true;
            playing = true;
        }

        public void PlayBackwards()
        {
            forward = false;
            playing = true;
        }

        internal static void TickAll(float deltaTime)
        {
            foreach (Tween tween in live.ToList())
            {
                tween.Tick(deltaTime);
            }
        }

        private void Tick(float deltaTime)
        {
            if (!playing || target == null)
            {
                return;
            }
            elapsed = System.Math.Clamp(elapsed + (forward ? deltaTime : -deltaTime), 0f, duration);
            Vector3 p = target.localPosition;
            p.y = from + (to - from) * elapsed / duration;
            target.localPosition = p;
            if (forward && elapsed >= duration)
            {
                playing = false;
                onComplete?.Invoke();
                if (autoKill)
                {
                    live.Remove(this);
                }
            }
            else if (!forward && elapsed <= 0f)
            {
                playing = false;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, endValue, duration);
        }
    }
}
