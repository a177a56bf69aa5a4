// Stand-in for spine-unity's SkeletonAnimation and SkeletonDataAsset: the animation name, loop, skin and colour kept as set; the state advances on the frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>The skeleton data the scene gives: only the user events, each "Animation/Event", fired when
    /// that animation has played.</summary>
    public class SkeletonDataAsset : Object
    {
        public List<string> events = new List<string>();
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool loop;
        public float timeScale = 1f;
        [SerializeField] string _animationName;
        // The skin and colour live here, so Instantiate copies them with the object.
        [SerializeField] internal string skinName;
        [SerializeField] internal Color color = Color.white;
        Spine.AnimationState mState;
        Skeleton mSkeleton;

        public Spine.AnimationState state { get { if (mState == null) Initialize(false); return mState; } }
        public Skeleton skeleton { get { if (mSkeleton == null) Initialize(false); return mSkeleton; } }

        /// <summary>Setting another name starts it on track 0 at once with the current loop.</summary>
        public string AnimationName
        {
            get { return _animationName; }
            set
            {
                if (_animationName == value) return;
                _animationName = value;
                if (mState != null) mState.SetAnimation(0, value ?? "", loop);
            }
        }

        void Awake()
        {
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
            Initialize(false);
        }

        /// <summary>Rebuilds the skeleton with initialSkinName and a new state playing AnimationName on track 0.</summary>
        public void Initialize(bool overwrite)
        {
            if (mState != null && !overwrite) return;
            if (overwrite || skinName == null) skinName = initialSkinName;
            if (overwrite) color = Color.white;
            mSkeleton = new Skeleton(this);
            mState = new Spine.AnimationState(skeletonDataAsset);
            mState.SetAnimation(0, _animationName ?? "", loop);
        }

        void Update()
        {
            if (mState != null) mState.Update(Time.deltaTime * timeScale);
        }
    }
}
