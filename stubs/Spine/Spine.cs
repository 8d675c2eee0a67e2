// Stand-in for the Spine runtime (Spine, Spine.Unity, Spine.Unity.Modules): skeleton animations that
// play by the clock and raise their Complete and Event callbacks. Which animations a skeleton has,
// how long they last and where their events fall is art: the start hands it in as SkeletonData.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public string name;
        public string Name => name;
    }

    public class Event
    {
        public EventData Data;
        public float time;
        public override string ToString() => Data.name;
    }

    public class Animation
    {
        public string name;
        public float duration;
        public List<Event> events = new List<Event>();
    }

    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        /// <summary>Adds an animation with its events, each a time and a name.</summary>
        public SkeletonData Add(string name, float duration, params (float time, string name)[] events)
        {
            animations[name] = new Animation
            {
                name = name,
                duration = duration,
                events = events.Select(e => new Event { time = e.time, Data = new EventData { name = e.name } }).ToList()
            };
            return this;
        }

        public Animation FindAnimation(string name) => animations.TryGetValue(name, out Animation a) ? a : null;
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        internal float time = -1;
        /// <summary>A one-shot that has played to its end.</summary>
        public bool IsComplete => time >= animation.duration;
    }

    public delegate void TrackEntryDelegate(TrackEntry entry);
    public delegate void TrackEntryEventDelegate(TrackEntry entry, Event e);

    public class AnimationState
    {
        readonly SkeletonData data;
        internal TrackEntry current;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry GetCurrent(int trackIndex) => current;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation a = data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName);
            return current = new TrackEntry { animation = a, loop = loop };
        }

        /// <summary>A handler that throws is logged, and the animation goes on.</summary>
        static void Raise(Action raise)
        {
            try { raise(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        /// <summary>Plays dt seconds: events whose time is passed fire, then Complete at each end.</summary>
        internal void Update(float dt)
        {
            TrackEntry e = current;
            if (e == null || dt <= 0) return;
            float from = e.time, to = Math.Max(e.time, 0) + dt, length = e.animation.duration;
            while (current == e)
            {
                foreach (Spine.Event ev in e.animation.events.Where(ev => ev.time > from && ev.time <= Math.Min(to, length)).ToList())
                {
                    Raise(() => Event?.Invoke(e, ev));
                    if (current != e) return;
                }
                bool ends = from < length && to >= length;
                if (ends) Raise(() => Complete?.Invoke(e));
                if (!e.loop || to < length || length <= 0) { e.time = to; return; }
                to -= length;
                from = -1;
            }
        }
    }

    public class Slot
    {
        public string name;
        public Color color = Color.white;
        public void SetColor(Color c) => color = c;
    }

    public class Skeleton
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();
        public bool FlipX;
        public float a = 1;
        /// <summary>The placeholder skeleton has every slot asked for.</summary>
        public Slot FindSlot(string slotName) => slots.TryGetValue(slotName, out Slot s) ? s : slots[slotName] = new Slot { name = slotName };
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonData skeletonData;
        public string startingAnimation;
        public bool loop;
        AnimationState animationState;
        Skeleton skel;

        public AnimationState state
        {
            get
            {
                if (animationState != null) return animationState;
                animationState = new AnimationState(skeletonData);
                if (startingAnimation != null) animationState.SetAnimation(0, startingAnimation, loop);
                return animationState;
            }
        }

        public Skeleton skeleton => skel ??= new Skeleton();

        /// <summary>Setting the name that already plays does not restart it.</summary>
        public string AnimationName
        {
            get => state.current?.animation.name;
            set { if (value != AnimationName) state.SetAnimation(0, value, loop); }
        }

        void Update() => state.Update(Time.deltaTime);
    }

    public class SkeletonGhost : MonoBehaviour
    {
        public bool ghostingEnabled;
    }
}

namespace Spine.Unity.Modules
{
    /// <summary>Turns the skeleton into one loose body, the root, that falls and can be pushed.</summary>
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        float gravity = 1;
        public Rigidbody2D RootRigidbody { get; private set; }

        public float gravityScale
        {
            get => gravity;
            set { gravity = value; if (RootRigidbody != null) RootRigidbody.gravityScale = value; }
        }

        public void Apply()
        {
            var root = new GameObject("ragdoll root");
            root.transform.parent = transform;
            root.transform.localPosition = Vector3.zero;
            RootRigidbody = root.AddComponent<Rigidbody2D>();
            RootRigidbody.gravityScale = gravity;
        }
    }

    /// <summary>Throws the ragdoll away from the blast: to the left when isLeft.</summary>
    public class ExplosionRagdoll2D : MonoBehaviour
    {
        public bool isLeft;

        public void Apply()
        {
            SkeletonRagdoll2D ragdoll = GetComponent<SkeletonRagdoll2D>();
            ragdoll.Apply();
            ragdoll.RootRigidbody.AddForce(new Vector2(isLeft ? -1 : 1, 1.5f) * 300);
        }
    }
}
