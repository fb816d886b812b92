/*
 * Plays one CUIAnimation as four AnimationState channels. Each channel waits out its delay, then
 * moves a position vector from an origin to a target along the channel's curve. The owner calls
 * Start with the manager, then Update every frame until IsOver, and reads each channel's position;
 * CUIAnimator turns those values into an offset, scale, rotation and alpha. The inAnimation flag
 * sets the direction: an in animation runs from the configured value to the rest value, and an out
 * animation runs the reverse.
 */
using UnityEngine;

namespace GartaLio.UI
{
    public class CUIAnimationState
    {
        public class AnimationState
        {
            public IManager manager;
            public float time;
            /// <summary>
            /// True for an animation that shows the element and false for one that hides it;
            /// UpdateTargetAndOrigin swaps origin and target on this flag.
            /// </summary>
            public bool inAnimation;
            public bool loop;
            /// <summary>
            /// Current channel value, which CUIAnimator reads every frame.
            /// </summary>
            public Vector3 position;
            public CUIAnimation.Animation animation;

            /// <summary>
            /// True while the delay is running; time counts the delay first and then restarts at 0
            /// for playback.
            /// </summary>
            private bool _delay;

            private Vector3 _origin;
            private Vector3 _target;
            private bool _isOver;

            public bool IsOver
            {
                // A disabled channel always reports over, so it never holds up the combined
                // IsOver.
                get { return !animation.enabled || _isOver; }

                private set { _isOver = value; }
            }

            public void Start(IManager aManager)
            {
                manager = aManager;

                // Registers the callback so off-screen origins are recomputed when the screen size
                // changes; the manager holds it once however often Start runs.
                manager.AddOnDimensionsChange(UpdateTargetAndOrigin);

                // Origin and target have to exist before position is set from _origin below.
                UpdateTargetAndOrigin();

                // Resets the clock so a restarted state plays both the delay and the curve from
                // the beginning.
                _delay = true;
                time = 0;
                position = _origin;
                IsOver = false;
            }

            /// <summary>
            /// Computes the two ends for the channel type. Translate starts at the configured
            /// offset, pushed out by a full screen width or height in the chosen direction when
            /// fromOutOfScreen is set, and ends at zero. Rotate starts at the configured euler
            /// angles and ends at zero. Scale starts at the configured scale and ends at one. Fade
            /// starts at zero and ends at one.
            /// </summary>
            public void UpdateTargetAndOrigin()
            {
                Vector3 initialPosition = Vector3.zero;
                Vector3 finalPosition = Vector3.zero;

                if (this.animation.type == AnimType.Translate)
                {
                    initialPosition = this.animation.position;
                    if (this.animation.fromOutOfScreen)
                    {
                        if (this.animation.direction == Direction.Up)
                        {
                            // Example: with Dimensions.y 1080 and position (0, 0, 0), an Up entry
                            // starts at (0, 1080, 0), one screen above its rest offset.
                            initialPosition += Vector3.up * manager.Dimensions.y;
                        }
                        else if (this.animation.direction == Direction.Right)
                        {
                            initialPosition += Vector3.right * manager.Dimensions.x;
                        }
                        else if (this.animation.direction == Direction.Bottom)
                        {
                            initialPosition += -Vector3.up * manager.Dimensions.y;
                        }
                        else if (this.animation.direction == Direction.Left)
                        {
                            initialPosition += -Vector3.right * manager.Dimensions.x;
                        }
                    }
                }
                else if (this.animation.type == AnimType.Rotate)
                {
                    initialPosition = this.animation.position;
                }
                else if (this.animation.type == AnimType.Scale)
                {
                    initialPosition = this.animation.position;
                    finalPosition = Vector3.one;
                }
                else if (this.animation.type == AnimType.Fade)
                {
                    initialPosition = Vector3.zero;
                    finalPosition = Vector3.one;
                }

                // An out animation reverses the pair, so it travels from the rest value to the
                // start value.
                if (!inAnimation)
                {
                    _origin = finalPosition;
                    _target = initialPosition;
                }
                else
                {
                    _origin = initialPosition;
                    _target = finalPosition;
                }
            }

            /// <summary>
            /// Each call acts on the current time before adding aDeltaTime, so progress runs one
            /// step behind the elapsed time.
            /// </summary>
            public void Update(float aDeltaTime)
            {
                if (!animation.enabled)
                {
                    return;
                }

                if (_delay)
                {
                    // Once the delay has elapsed, the clock restarts at 0 and this call leaves
                    // position unchanged. Example: with delay 0.2 and steps of 0.1, the first
                    // three calls see time 0, 0.1 and 0.2; the third ends the wait and leaves time
                    // at 0.1.
                    if (time >= animation.delay)
                    {
                        time = 0;
                        _delay = false;
                    }
                }
                else if (time < animation.length)
                {
                    // Curve output is used unclamped, so a curve that overshoots 1 carries
                    // position past the target.
                    position = Lerp(_origin, _target, animation.timeCurve.Evaluate(time / animation.length));
                }
                else
                {
                    // A length of zero or less comes straight here and snaps to the target on the
                    // first call after the delay.
                    SetStateEnded();
                }

                time += aDeltaTime;
            }

            public void SetStateEnded()
            {
                // Snaps to the target whatever the progress; RunAnim also uses this to finish
                // instantly.
                position = _target;
                IsOver = true;
            }
        }

        public AnimationState translate;
        public AnimationState scale;
        public AnimationState fade;
        public AnimationState rotate;

        /// <summary>
        /// A null animation marks the state disabled and returns before any channel is created.
        /// Otherwise every channel gets its own settings but shares the same direction.
        /// </summary>
        public CUIAnimationState(CUIAnimation aAnim, bool aIn,
            bool aLoop = false)
        {
            if (aAnim == null)
            {
                Enabled = false;
                return;
            }

            Enabled = true;

            translate = new AnimationState
            {
                animation = aAnim.translate,
                inAnimation = aIn,
            };
            scale = new AnimationState
            {
                animation = aAnim.scale,
                inAnimation = aIn,
            };
            fade = new AnimationState
            {
                animation = aAnim.fade,
                inAnimation = aIn,
            };
            rotate = new AnimationState
            {
                animation = aAnim.rotate,
                inAnimation = aIn,
            };
        }

        public bool Enabled { get; private set; }

        public bool IsOver
        {
            // All four channels must be over, and disabled ones count as over.
            get { return translate.IsOver && scale.IsOver && fade.IsOver && rotate.IsOver; }
        }

        public void Start(IManager aManager)
        {
            translate.Start(aManager);
            scale.Start(aManager);
            fade.Start(aManager);
            rotate.Start(aManager);
        }

        public void Update(float aDeltaTime)
        {
            translate.Update(aDeltaTime);
            scale.Update(aDeltaTime);
            fade.Update(aDeltaTime);
            rotate.Update(aDeltaTime);
        }

        public void SetStateEnded()
        {
            translate.SetStateEnded();
            scale.SetStateEnded();
            fade.SetStateEnded();
            rotate.SetStateEnded();
        }

        /// <summary>
        /// Unclamped linear interpolation; for example, aTime 0.5 between (0,0,0) and (2,4,0) gives
        /// (1,2,0).
        /// </summary>
        private static Vector3 Lerp(Vector3 aFrom, Vector3 aTo, float aTime)
        {
            return aFrom + aTime * (aTo - aFrom);
        }
    }
}
