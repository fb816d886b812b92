/*
 * Drives CUIAnimationState playback on a UI element. RunAnim and StartLoop start the state and
 * stop any animation already running. They then either finish at once or run a coroutine that
 * updates the state every frame with unscaled time and writes the result through ApplyState.
 * Configure must supply the rest pose before any animation runs, because ApplyState builds every
 * frame from it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GartaLio.UI
{
    public partial class CUIAnimator : MonoBehaviour
    {
        private void Awake()
        {
            _transform = transform as RectTransform;
            _canvasGroup = GetComponent<CanvasGroup>();
            // Looks for a manager on this object or its parents; failing that, one is added to the
            // object holding the nearest CanvasScaler above.
            _manager = GetComponentInParent<CUIManager>();
            if (_manager == null)
            {
                Debug.LogWarning("CUIElement can't work without a manager, trying to add one");
                CanvasScaler scaler = GetComponentInParent<CanvasScaler>();
                if (scaler != null)
                {
                    _manager = scaler.gameObject.AddComponent<CUIManager>();
                }
                else
                {
                    Debug.LogError("Could't create manager");
                }
            }
        }
        public void Configure(Config aConfig)
        {
            // The first call copies the config, and later calls overwrite that same instance field
            // by field.
            if (_config == null)
            {
                _config = aConfig.MakeCopy();
            }
            else
            {
                _config.Copy(aConfig);
            }
        }

        private IEnumerator AnimateRoutine(CUIAnimationState aState, UnityEvent aOnEnd, Action aCallback)
        {
            while (!aState.IsOver)
            {
                // Unscaled time keeps the animation running while Time.timeScale is zero.
                aState.Update(Time.unscaledDeltaTime);
                // The last Update snaps to the target before IsOver turns true, so the final pose
                // is applied before the end events fire.
                ApplyState(aState);

                yield return null;
            }

            // The UnityEvent fires before the plain callback.
            if (aOnEnd != null)
            {
                aOnEnd.Invoke();
            }

            if (aCallback != null)
            {
                aCallback.Invoke();
            }
        }

        /// <summary>
        /// Restarts when over; the manager holds the dimension-change callback once.
        /// </summary>
        private IEnumerator LoopAnimation(CUIAnimationState aState)
        {
            while (true)
            {
                aState.Update(Time.unscaledDeltaTime);
                ApplyState(aState);
                yield return null;
                // After a pass ends, Start rewinds every channel, and the origin pose shows for
                // one frame before playback resumes.
                if (aState.IsOver)
                {
                    aState.Start(_manager);
                    ApplyState(aState);
                    yield return null;
                }
            }
        }

        private void ApplyState(CUIAnimationState aState)
        {
            // Every frame starts from the rest pose, so channel values act as offsets or factors,
            // not as absolute values.
            Vector3 pos = _config.originPos;
            Vector3 scale = _config.originScale;
            Vector3 rotation = _config.originRotation;
            float alpha = 1;
            if (aState.translate.animation.enabled)
            {
                pos += aState.translate.position;
            }
            if (aState.scale.animation.enabled)
            {
                // Multiplies component by component; for example, rest scale (2, 2, 2) with a
                // channel value of (0.5, 0.5, 0.5) gives (1, 1, 1).
                scale.Scale(aState.scale.position);
            }
            if (aState.rotate.animation.enabled)
            {
                rotation += aState.rotate.position;
            }
            if (aState.fade.animation.enabled)
            {
                // The fade channel keeps alpha in x; with fade disabled, alpha stays at 1.
                alpha = aState.fade.position.x;
            }

            _transform.anchoredPosition = pos;
            _transform.localScale = scale;
            _transform.localRotation = Quaternion.Euler(rotation);
            _canvasGroup.alpha = alpha;
        }

        public void RunAnim(CUIAnimationState aState, bool aInstant, UnityEvent aOnEnd, Action aCallback)
        {
            // Started before the instant path so SetStateEnded has a computed target to snap to.
            aState.Start(_manager);

            if (_currentAnimation != null)
            {
                // Only one animation runs per animator, and a replaced one never reaches its end
                // events.
                StopCoroutine(_currentAnimation);
            }

            if (aInstant)
            {
                // Instant play skips the delay and the curve but still fires both end
                // notifications, in the same order as the coroutine.
                aState.SetStateEnded();
                ApplyState(aState);
                if (aOnEnd != null)
                {
                    aOnEnd.Invoke();
                }
                if (aCallback != null)
                {
                    aCallback.Invoke();
                }
            }
            else
            {
                _currentAnimation = StartCoroutine(AnimateRoutine(aState, aOnEnd, aCallback));
            }
        }

        /// <summary>
        /// Loops never fire end events and keep running until another RunAnim or StartLoop replaces
        /// them.
        /// </summary>
        public void StartLoop(CUIAnimationState aState)
        {
            aState.Start(_manager);

            if (_currentAnimation != null)
            {
                StopCoroutine(_currentAnimation);
            }

            _currentAnimation = StartCoroutine(LoopAnimation(aState));
        }
    }
}
