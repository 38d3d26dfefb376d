using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DisplayLevelInfo : MonoBehaviour
{
    [SerializeField] TMP_Text _hospitalName;  // Tham chiếu tới component Text hiển thị tên bệnh viện
    [SerializeField] Button _goToLevelButton;  // Tham chiếu tới Button dùng để chuyển qua scene khác
    [SerializeField] Image _hospitalImage;  // Tham chiếu tới component Image hiển thị hình ảnh bệnh viện

    void OnEnable()
    {
        // Every enable adds one more listener, and nothing here removes them.
        DisplayInfo();
    }

    private void DisplayInfo()
    {
        // Thiết lập sự kiện cho Button
        _goToLevelButton.onClick.AddListener(() => LevelManager.Instance.PlayerClickShowAds(0, "Close_Initial_Card"));
    }
}
