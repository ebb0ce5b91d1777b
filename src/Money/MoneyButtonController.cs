/*
 * Lets four UI buttons add or remove one or five units of money through the MoneyManager
 * singleton, and keeps a label showing the balance. The label refreshes after every press and
 * whenever the persistence layer raises Loaded, so a loaded balance appears without a click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO.Money
{
    public class MoneyButtonController : MonoBehaviour
    {
        // Reference to the UI elements
        [SerializeField] private TextMeshProUGUI _moneyText;
        [SerializeField] private Button _addOneButton;
        [SerializeField] private Button _addFiveButton;
        [SerializeField] private Button _sutractOneButton;
        [SerializeField] private Button _subtractFiveButton;

        private MoneyManager _moneyManager;

        void Start()
        {
            _moneyManager = MoneyManager.Instance;
            _addOneButton.onClick.AddListener(OnAddOneButton);
            _addFiveButton.onClick.AddListener(OnAddFiveButton);
            _sutractOneButton.onClick.AddListener(OnSubtractOneButton);
            _subtractFiveButton.onClick.AddListener(OnSubtractFiveButton);
            // This is a static event, so OnDestroy has to unsubscribe, or the event would keep
            // calling into this destroyed object.
            DataPersistence.DataPersistence.Loaded += UpdateMoneyText;
            UpdateMoneyText();
        }

        private void OnDestroy()
        {
            DataPersistence.DataPersistence.Loaded -= UpdateMoneyText;
        }

        private void OnAddOneButton()
        {
            _moneyManager.AddAmount(1);
            UpdateMoneyText();
        }

        private void OnAddFiveButton()
        {
            _moneyManager.AddAmount(5);
            UpdateMoneyText();
        }
        
        private void OnSubtractOneButton()
        {
            _moneyManager.AddAmount(-1);
            UpdateMoneyText();
        }

        private void OnSubtractFiveButton()
        {
            // Subtracting goes through AddAmount with a negative amount, so the manager's floor
            // applies: with 3 money, subtracting five gives 0, not -2.
            _moneyManager.AddAmount(-5);
            UpdateMoneyText();
        }
        
        private void UpdateMoneyText()
        {
            _moneyText.text = "Money: " + _moneyManager.Money.ToString();
        }
    }
}
