/*
 * A base class for a tweened value of any type. A subclass supplies InterpolateValue, and the
 * value is read and written through getter and setter delegates given to the constructor. Setting
 * TargetValue or calling StartFromToAnimation records a start value, resets the elapsed time and
 * enables the animation. Each Update, which the owner must call once per frame, adds
 * Time.deltaTime and eases the elapsed fraction. It then writes the interpolated value through the
 * setter and fires OnUpdate. Once the elapsed time reaches TargetAnimationTime plus Delay,
 * FinishAnimation disables the animation and fires OnFinish.
 */
using System;

namespace Assets.Platform.Scripts.Animation
{
    public abstract class AnimatedProperty<T>
    {
        #region public members

        // fields
        public Action OnUpdate { get; set; }
        public Action OnFinish { get; set; }

        // properties
        public bool AnimationEnabled { get { return mAnimationEnabled; } }

        public T CurrentValue
        {
            // Falls back to the last value written only when no getter was given; the setter must
            // be non-null because every write calls it.
            get { return PropertyGetter != null ? PropertyGetter() : mCurrentValue; }
            set { PropertySetter(mCurrentValue = value); }
        }

        public T TargetValue
        {
            get
            {
                // While idle, the target is resynced to the live value, so a stale goal from an
                // earlier animation is never returned.
                if (!mAnimationEnabled) mTargetValue = CurrentValue;
                return mTargetValue;
            }
            set
            {
                mTargetValue = value;
                mInitialValue = CurrentValue;
                mAnimationEnabled = true;
                mCurrentAnimationTime = 0.0f;
            }
        }

        public T InitialValue
        {
            get { return mInitialValue; }
            set { mInitialValue = value; }
        }

        public float TargetAnimationTime
        {
            get { return mTargetAnimationTime; }
            set { mTargetAnimationTime = value; }
        }

        public float Delay
        {
            get { return mDelay; }
            set { mDelay = value; }
        }

        public EasingType EasingType
        {
            get { return mEasingType; }
            // Also caches the easing delegate that Update calls; the constructor sets Linear, so
            // the delegate is present before the first Update.
            set { mEasingType = value; mEasingFunc = AnimationEasing.GetFunc(mEasingType); }
        }
        #endregion
        #region protected members

        // delegates
        protected Func<T> PropertyGetter;
        protected Action<T> PropertySetter;

        // methods
        protected abstract T InterpolateValue(T value1, T value2, float time);

        // constructors
        protected AnimatedProperty(Func<T> propertyGetter, Action<T> propertySetter)
        {
            PropertyGetter = propertyGetter;
            PropertySetter = propertySetter;
            EasingType = EasingType.Linear;
            TargetAnimationTime = 0.5f;
            Delay = 0.0f;
        }
        #endregion
        #region private members

        private bool mAnimationEnabled;
        private float mCurrentAnimationTime;

        private float mTargetAnimationTime;
        private float mDelay;

        private EasingType mEasingType;
        private Func<float, float> mEasingFunc;

        private T mCurrentValue;
        private T mTargetValue;
        private T mInitialValue;
        #endregion

        public virtual void Update()
        {
            if (!mAnimationEnabled) return;

            mCurrentAnimationTime += UnityEngine.Time.deltaTime;
            // With Delay 0.2, TargetAnimationTime 0.5 and 0.45 s elapsed, the fraction is (0.45 -
            // 0.2) / 0.5 = 0.5 before easing. During the delay the fraction clamps to 0, so the
            // value stays at InitialValue.
            CurrentValue = InterpolateValue(InitialValue, TargetValue,
                                            mEasingFunc(UnityEngine.Mathf.Clamp01((mCurrentAnimationTime - Delay) / TargetAnimationTime)));

            // On the last frame the clamped fraction is 1, and that value is written first.
            // OnFinish then runs, before that frame's OnUpdate.
            if (mCurrentAnimationTime >= TargetAnimationTime + Delay) FinishAnimation();
            if (OnUpdate != null) OnUpdate();
        }

        public void StartFromToAnimation(T fromValue, T toValue)
        {
            // Unlike the TargetValue setter, this pushes the start value through the setter at
            // once instead of taking the current value as the start.
            CurrentValue = fromValue;
            mTargetValue = toValue;
            mInitialValue = fromValue;
            mAnimationEnabled = true;
            mCurrentAnimationTime = 0.0f;
        }

        public void FinishAnimation()
        {
            mAnimationEnabled = false;
            if (OnFinish != null) OnFinish();
        }
    }
}
