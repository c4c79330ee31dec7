/*
 * Keeps a Text showing the current LanguageManager value for localizedKey, updating it whenever
 * the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";

        #region MonoBehaviour
        void Start()
        {
            textObject = GetComponent<Text>();

            LanguageManager languageManager = LanguageManager.Instance;
            // Subscribes first, then applies the current language once, so the text is right even
            // before any change event.
            languageManager.OnChangeLanguage += OnChangeLanguage;
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // HasInstance is checked first, so unsubscribing only touches an existing manager.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The parameter is ignored; the value is read from LanguageManager.Instance.
        /// </summary>
        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
        #endregion
    }
}
