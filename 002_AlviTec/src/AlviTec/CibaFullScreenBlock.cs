using DG.Tweening;
using UnityEngine;

namespace AlviTec
{
    // click through protection
    public class CibaFullScreenBlock : MonoBehaviour
    {
        protected float showTimer;

        [SerializeField] protected string mark = string.Empty;

        public bool shown { get; protected set; }

        public void Awake()
        {
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
            shown = false;
        }

        /// <summary> show protection block </summary>
        public void Show()
        {
            if (shown)
                return;

            // clear mark
            mark = string.Empty;

            shown = true;
            gameObject.SetActive(true);
        }

        /// <summary> show protection block with auto hide in 'autoHide' seconds </summary>
        public void Show(float autoHide)
        {
            if (shown)
                return;

            // clear mark
            mark = string.Empty;

            shown = true;
            gameObject.SetActive(true);

            DOTween.Kill(this);
            DOVirtual.DelayedCall(autoHide, () => { Hide(); }, true).SetId(this).SetUpdate(true);
        }

        /// <summary> show protection block with a debug mark </summary>
        public void Show(string mark)
        {
            if (shown)
                return;

            this.mark = mark;

            shown = true;
            gameObject.SetActive(true);
        }

        /// <summary> show protection block with auto hide in 'autoHide' seconds and a debug mark </summary>
        public void Show(string mark, float autoHide)
        {
            if (shown)
                return;

            this.mark = mark;

            shown = true;
            gameObject.SetActive(true);

            DOTween.Kill(this);
            DOVirtual.DelayedCall(autoHide, () => { Hide(); }, true).SetId(this).SetUpdate(true);
        }

        /// <summary> hide protection block </summary>
        public void Hide()
        {
            if (!shown)
                return;

            // clear mark
            mark = string.Empty;

            shown = false;
            gameObject.SetActive(false);

            DOTween.Kill(this);
        }

        private void Update()
        {
            if (shown)
            {
                showTimer += Time.unscaledDeltaTime;
            }
            else
            {
                showTimer = 0;
            }

            if (showTimer > 5 && mark != string.Empty)
            {
                CibaLog.Warning("CibaFullScreenBlock show long time: " + mark);
                showTimer = 0;
            }
        }
    }
}
