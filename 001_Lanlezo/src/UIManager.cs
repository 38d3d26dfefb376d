/*
 * Drives the on-screen texts. The money label is rewritten every frame from PlayerManager's total,
 * and callers show or hide the money label, the indicator object and the onboarding text through
 * the public methods.
 */
using TMPro;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    #region Gameplay UI
        [SerializeField] private TMP_Text _moneyText;
        [SerializeField] private TMP_Text _onboardingText;
        [SerializeField] private GameObject _indicators;
    #endregion


    #region MonoBehavior Methods

        
        private void Update()
        {
            // Polling keeps the label current without a change event, and it builds a new string
            // each frame.
            _moneyText.text = ProcessMoney();
        }


    #endregion

    #region Gameplay UI Methods

        private string ProcessMoney()
        {
            return PlayerManager.Instance.TotalMoney.ToString();
        }

        /// <summary>
        /// Camera moves hide the money display and the indicators while they show something else.
        /// </summary>
        public void SetMoneyIndicatorVisibility(bool isVisible)
        {
            _moneyText.gameObject.SetActive(isVisible);
        }

        public void ShowIndicators(bool isShown)
        {
            _indicators.SetActive(isShown);
        }

        public void DisplayOnboardingText(string text)
        {
            _onboardingText.text = text;
        }

        public void HideOnboardingText()
        {
            // Clearing the text leaves the text object active.
            _onboardingText.text = "";
        }


    #endregion
}
