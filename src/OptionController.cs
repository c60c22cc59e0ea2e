using UnityEngine;

/// <summary>
/// The option widget opened from the menu, score-board and helper buttons.
/// </summary>
public class OptionController : MonoBehaviour
{
    public void ShowWidget()
    {
        this.gameObject.SetActive(true);
    }
}
