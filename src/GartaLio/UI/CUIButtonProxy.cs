using UnityEngine;
using UnityEngine.UI;

namespace GartaLio.UI
{
    public class CUIButtonProxy : MonoBehaviour
    {
        /// <summary>
        /// Gives the animator the button's rest pose and has a click on the button play the kick
        /// animation in.
        /// </summary>
        public void SetData(RectTransform aButton, CUIAnimation aKick, CUIAnimator aAnimator)
        {
            aAnimator.Configure(new CUIAnimator.Config
            {
                originPos = aButton.anchoredPosition,
                originRotation = aButton.localRotation.eulerAngles,
                originScale = aButton.localScale,
            });
            CUIAnimationState kick = new CUIAnimationState(aKick, true);
            aButton.GetComponent<Button>().onClick.AddListener(() => aAnimator.RunAnim(kick, false, null, null));
        }
    }
}
