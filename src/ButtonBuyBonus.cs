/*
 * Marks a bonus as bought: while the object is enabled, each click on its Button stores 1 in
 * PlayerPrefs under the bonus asset's name.
 */
using Belmera.Game.Bonuses;
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuyBonus : MonoBehaviour
{
    [SerializeField] private Bonus bonus;

    void OnEnable()
    {
        this.GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    void OnDisable()
    {
        this.GetComponent<Button>().onClick.RemoveListener(OnButtonClick);
    }

    public void OnButtonClick()
    {
        PlayerPrefs.SetInt(bonus.name, 1);
    }
}
