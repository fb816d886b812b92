/*
 * Component that moves, scales, rotates and fades a UI element relative to a stored rest pose. Its
 * fields hold that pose, the cached rect transform and canvas group, the running coroutine and the
 * UI manager.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GartaLio.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(RectTransform))]
    public partial class CUIAnimator : MonoBehaviour
    {
        /// <summary>
        /// Rest pose (anchored position, euler rotation and scale) that every applied animation
        /// frame starts from.
        /// </summary>
        public class Config
        {
            public Vector3 originPos;
            public Vector3 originRotation;
            public Vector3 originScale;

            public Config()
            {

            }

            /// <summary>
            /// Copies field by field. Configure keeps its own instance, so later edits to the
            /// caller's Config do not change the rest pose.
            /// </summary>
            public Config MakeCopy()
            {
                return new Config()
                {
                    originPos = originPos,
                    originRotation = originRotation,
                    originScale = originScale
                };
            }

            public void Copy(Config aConfig)
            {
                originPos = aConfig.originPos;
                originRotation = aConfig.originRotation;
                originScale = aConfig.originScale;
            }
        }

        private RectTransform _transform;
        private Config _config;

        private CanvasGroup _canvasGroup;

        /// <summary>
        /// The coroutine currently running; starting a new animation stops it first.
        /// </summary>
        private Coroutine _currentAnimation;

        private CUIManager _manager;
    }
}
