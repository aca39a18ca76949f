using System.Collections;

using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Reveals the text of the label it sits on a character at a time.
    /// </summary>
    public class RollingTextFade : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private float charsPerSecond = 40f;

        private TMP_Text label;

        private Coroutine rolling;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the text is being revealed.
        /// </summary>
        public bool IsRolling
        {
            get { return this.rolling != null; }
        }

        private TMP_Text Label
        {
            get
            {
                if (this.label == null)
                {
                    this.label = this.GetComponent<TMP_Text>();
                }

                return this.label;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts revealing the label's text from its start.
        /// </summary>
        public void StartAnim()
        {
            this.CancelAnim();
            this.Label.maxVisibleCharacters = 0;
            this.rolling = this.StartCoroutine(this.Roll());
        }

        /// <summary>
        /// Shows the whole text at once.
        /// </summary>
        public void CancelAnim()
        {
            if (this.rolling != null)
            {
                this.StopCoroutine(this.rolling);
                this.rolling = null;
            }

            this.Label.maxVisibleCharacters = 99999;
        }

        private void OnDisable()
        {
            this.rolling = null;
        }

        private IEnumerator Roll()
        {
            float shown = 0f;
            int length = this.Label.text.Length;
            do
            {
                yield return null;
                shown += this.charsPerSecond * Time.unscaledDeltaTime;
                this.Label.maxVisibleCharacters = Mathf.Min((int)shown, length);
            }
            while (shown < length);

            this.rolling = null;
            this.Label.maxVisibleCharacters = 99999;
        }

        #endregion Methods
    }
}
