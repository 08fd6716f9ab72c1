/*
 * Full-screen input block whose visible view can appear after a delay. The block object is
 * activated at once, while viewDelayShow either shows at once (hard) or fades in after delayTime;
 * hiding likewise either deactivates at once or fades out after a delay. Tweens use this as their
 * id and ignore timeScale, so each Show or Hide cancels the other's pending fade.
 */
using DG.Tweening;
using UnityEngine;

namespace AlviTec
{
    // delay full screen protection
    public class CibaFullScreenBlockDelay : MonoBehaviour
    {
        public GameObject viewDelayShow;
        public float      delayTime = 1.0f;
        public float      fadeTime  = 0.2f;

        public bool shown { get; protected set; }

        public void Awake()
        {
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
            shown = false;
        }

        /// <summary> show protect screen with delay </summary>
        public void Show(float alpha = 1f, bool hard = true, float fadeTime = -1f, float delayTime = -1f)
        {
            if (shown)
                return;

            DOTween.Kill(this);
            shown = true;
            gameObject.SetActive(true);
            if (hard)
            {
                viewDelayShow.SetActive(true);
                viewDelayShow.GetComponent<CanvasGroup>().alpha = alpha;
            }
            else
            {
                // Negative arguments fall back to the fields, e.g. Show(1, false) waits 1 s and
                // then fades in over 0.2 s.
                if (delayTime < 0)
                    delayTime = this.delayTime;
                if (fadeTime < 0)
                    fadeTime = this.fadeTime;
                viewDelayShow.SetActive(false);
                viewDelayShow.GetComponent<CanvasGroup>().alpha = 0;
                // The view is activated only when the fade starts, so a block hidden before the
                // delay never shows it.
                viewDelayShow.GetComponent<CanvasGroup>().DOFade(alpha, fadeTime).OnStart(() => { viewDelayShow.SetActive(true); }).SetUpdate(true).SetDelay(delayTime).SetId(this);
            }
        }

        /// <summary> hide protect screen with delay </summary>
        public void Hide(bool hard = true, float fadeTime = -1f, float delayTime = -1f)
        {
            if (!shown)
                return;

            shown = false;

            DOTween.Kill(this);
            if (hard)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (delayTime < 0)
                    delayTime = this.delayTime;
                if (fadeTime < 0)
                    fadeTime = this.fadeTime;
                // The block is deactivated only when the fade completes, so input stays blocked
                // through the delay and the fade.
                viewDelayShow.GetComponent<CanvasGroup>().DOFade(0, fadeTime).OnComplete(() => { gameObject.SetActive(false); })
                                                                         .SetUpdate(true).SetDelay(delayTime).SetId(this);
            }
        }
    }
}
