// Stand-in for the Spine runtime (spine-csharp): AnimationState with its tracks, TrackEntry, Animation, Skeleton and Event.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        // The animation data is not here, so every animation lasts the same 1 s of scaled time.
        const float Duration = 1f;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly Spine.Unity.SkeletonDataAsset data;
        public float TimeScale = 1f;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        internal AnimationState(Spine.Unity.SkeletonDataAsset data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            // Any name is accepted here; the Spine runtime throws an ArgumentException for an
            // animation its skeleton data lacks.
            TrackEntry entry = new TrackEntry(new Animation(animationName, Duration), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Once an entry's animation has played its duration, the data's events for it fire; then a
        /// non-looping entry completes. A looping one never does.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null || entry.played) continue;
                entry.trackTime += delta * TimeScale;
                if (entry.trackTime < entry.animation.duration) continue;
                entry.played = true;
                // Events fire once, after the whole animation has played, not at their keyed times
                // within it as in Spine.
                if (data != null && Event != null)
                    foreach (string e in data.events.ToArray())
                        if (e.StartsWith(entry.animation.name + "/"))
                            Event(entry, new Event(new EventData(e.Substring(entry.animation.name.Length + 1))));
                // Spine raises Complete after every loop; here a looping entry stops after one
                // pass and never completes.
                if (entry.loop) continue;
                entry.IsComplete = true;
                if (Complete != null) Complete(entry);
            }
        }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop, played;
        internal float trackTime;

        internal TrackEntry(Animation animation, bool loop) { this.animation = animation; this.loop = loop; }

        public Animation Animation { get { return animation; } }
        public bool IsComplete { get; internal set; }
    }

    public class Animation
    {
        public string name;
        internal float duration;

        internal Animation(string name, float duration) { this.name = name; this.duration = duration; }

        public string Name { get { return name; } }
    }

    /// <summary>Reads and writes the skin and colour kept on its SkeletonAnimation.</summary>
    public class Skeleton
    {
        readonly Spine.Unity.SkeletonAnimation owner;

        internal Skeleton(Spine.Unity.SkeletonAnimation owner) { this.owner = owner; }

        public string SkinName { get { return owner.skinName; } }
        public void SetSkin(string skinName) { owner.skinName = skinName; }
        public Color GetColor() { return owner.color; }
        public void SetColor(Color color) { owner.color = color; }
    }

    public class EventData
    {
        internal EventData(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class Event
    {
        internal Event(EventData data) { Data = data; }
        public EventData Data { get; private set; }
    }
}
