using System;
using UnityEngine;

namespace Talteno.UI
{
    /// <summary>
    /// A panel that opens and closes. Init runs once, on the first Open, before OnStartOpening.
    /// Open raises OnStartOpening, activates the object and animates in; OnOpened follows the
    /// animation. Close animates out and deactivates at its end, and raises OnClosed at once.
    /// immidiate skips the animation.
    /// </summary>
    public class UIOpenableElement : MonoBehaviour
    {
        public Action OnStartOpening;
        public Action OnOpened;
        public Action OnClosed;

        public bool isOpened { get; private set; }

        private bool _inited;
        private CanvasGroup _canvasGroup;

        /// <summary>
        /// The object's CanvasGroup, added when it has none.
        /// </summary>
        public CanvasGroup canvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                    if (_canvasGroup == null)
                    {
                        _canvasGroup = gameObject.AddComponent<CanvasGroup>();
                    }
                }
                return _canvasGroup;
            }
        }

        protected virtual void Init() { }

        public virtual void Open(bool immidiate = false)
        {
            if (!_inited)
            {
                _inited = true;
                Init();
            }
            isOpened = true;
            OnStartOpening?.Invoke();
            gameObject.SetActive(true);
            if (immidiate)
            {
                OnOpened?.Invoke();
            }
            else
            {
                AnimateIn(null);
            }
        }

        /// <summary>
        /// A reopening before the animation ends keeps the object active.
        /// </summary>
        public virtual void Close(bool immidiate = false)
        {
            isOpened = false;
            if (immidiate)
            {
                gameObject.SetActive(false);
            }
            else
            {
                AnimateOut(() => { if (!isOpened) gameObject.SetActive(false); });
            }
            OnClosed?.Invoke();
        }

        /// <summary>
        /// Overrides animate and then call the base, which completes the opening.
        /// </summary>
        protected virtual void AnimateIn(Action onComplete)
        {
            onComplete?.Invoke();
            OnOpened?.Invoke();
        }

        protected virtual void AnimateOut(Action onComplete)
        {
            onComplete?.Invoke();
        }

        protected virtual void OnDestroy() { }
    }
}
