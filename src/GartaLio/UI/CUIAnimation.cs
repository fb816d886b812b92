/*
 * Asset describing a UI show or hide animation as four separate channels. CUIAnimationState reads
 * each channel's timing, curve and position, and uses the channel's type to decide how that
 * position is read.
 */
using UnityEngine;

namespace GartaLio.UI
{
    [CreateAssetMenu(fileName = "NewUIAnimation", menuName = "Rho UI/Animation")]
    public class CUIAnimation : ScriptableObject
    {
        [System.Serializable]
        public class Animation
        {
            /// <summary>
            /// Seconds of playback after the delay; with zero, the channel snaps to its end as soon
            /// as the delay has passed.
            /// </summary>
            public float length;
            public float delay;
            public bool enabled;
            public AnimationCurve timeCurve;
            public Direction direction;
            public bool fromOutOfScreen;
            public Vector3 position;
            public AnimType type;

            public Animation()
            {
                // The default curve eases from 0 to 1 over the unit interval.
                timeCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            }
        }

        public Animation translate;
        public Animation rotate;
        public Animation scale;
        public Animation fade;
    }
}
