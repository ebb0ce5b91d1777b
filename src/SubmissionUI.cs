/*
 * Shows the potion submission chosen by _index and lets the player hand in a matching potion from
 * the main inventory, which marks the submission done and disables the button.
 */
using VALLATRO;
using VALLATRO.Potion;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SubmissionUI : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI _potionNameText;
	[SerializeField] private Button _submitButton;
	[SerializeField] private Image _potionImage;
	[SerializeField] private int _index;

	private void Start()
	{
		_submitButton.onClick.AddListener(OnSubmitButton);
	}

	public void UpdateSubmission()
	{
		PotionSubmission thisSubmission = PotionSubmissionManager.Instance.PotionSubmissions[_index];

		_potionNameText.text = thisSubmission.PotionName;
		_potionImage.sprite = thisSubmission.PotionSprite;
		_submitButton.enabled = !thisSubmission.Submitted;
	}

	private void OnSubmitButton()
	{
		// The lookup uses the displayed name, so UpdateSubmission must have run first, and that
		// text must match the inventory item's name.
		SO_ItemData potion = InventoryMain.Instance.GetItemByName(_potionNameText.text);
		if (potion != null && potion.ItemQuantity > 0)
		{
			InventoryMain.Instance.UseItem(potion.ID);
			PotionSubmissionManager.Instance.PotionSubmissions[_index].Submitted = true;
			_submitButton.enabled = false;
		}
	}
}
