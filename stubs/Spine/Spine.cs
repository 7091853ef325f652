// Stand-in for the Spine runtime (namespaces Spine and Spine.Unity): clips with a duration and
// timed events, played one entry at a time by an AnimationState that SkeletonAnimation advances
// each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class EventData
    {
        public string Name;
    }

    public class Event
    {
        public EventData Data;
        public float Time;
    }

    public class Animation
    {
        public string Name;
        public float Duration;
        public List<Event> Events;

        public Animation(string name, float duration, params (string name, float time)[] events)
        {
            Name = name;
            Duration = duration;
            Events = events.Select(e => new Event { Data = new EventData { Name = e.name }, Time = e.time }).ToList();
        }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TimeScale = 1;
        public float TrackTime;
        public event Action<TrackEntry> Complete;

        internal void OnComplete() => Complete?.Invoke(this);
    }

    public class AnimationState
    {
        TrackEntry current;
        public event Action<TrackEntry, Event> Event;

        /// <summary>Replaces the track's entry; there is one track and no mixing.</summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop) =>
            current = new TrackEntry { Animation = animation, Loop = loop };

        public TrackEntry GetCurrent(int trackIndex) => current;

        public void ClearTracks() => current = null;

        /// <summary>
        /// Raises Event for each event time passed and Complete at each end of the clip (every loop
        /// for a looping clip, once for others, which then hold). A replaced entry raises nothing more.
        /// </summary>
        public void Update(float delta)
        {
            TrackEntry e = current;
            if (e == null) return;
            float from = e.TrackTime, to = from + delta * e.TimeScale, d = e.Animation.Duration;
            e.TrackTime = to;
            int first = e.Loop ? (int)Math.Floor(from / d) : 0, last = e.Loop ? (int)Math.Floor(to / d) : 0;
            for (int k = first; k <= last; k++)
            {
                float start = k * d;
                foreach (Event ev in e.Animation.Events)
                    if (start + ev.Time >= from && start + ev.Time < to)
                    {
                        Event?.Invoke(e, ev);
                        if (current != e) return;
                    }
                if (from < start + d && start + d <= to)
                {
                    e.OnComplete();
                    if (current != e) return;
                }
            }
        }
    }

    public class Skeleton
    {
        public UnityEngine.Color color = UnityEngine.Color.white;

        public void SetColor(UnityEngine.Color color) => this.color = color;
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute { }

    public class AnimationReferenceAsset : UnityEngine.Object
    {
        public Animation Animation;

        public static implicit operator Animation(AnimationReferenceAsset asset) => asset.Animation;
    }

    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        public AnimationState state => AnimationState;
        public Skeleton skeleton { get; } = new Skeleton();

        void Update() => AnimationState.Update(UnityEngine.Time.deltaTime);
    }
}
