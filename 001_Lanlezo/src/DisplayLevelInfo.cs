using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DisplayLevelInfo : MonoBehaviour
{
    [SerializeField] TMP_Text _hospitalName;  // Tham chiếu tới component Text hiển thị tên bệnh viện
    [SerializeField] Button _goToLevelButton;  // Tham chiếu tới Button dùng để chuyển qua scene khác
    [SerializeField] Image _hospitalImage;  // Tham chiếu tới component Image hiển thị hình ảnh bệnh viện
    public LevelData _levelData;  // The level shown, set by a map tap or a hospital button

    void OnEnable()
    {
        DisplayInfo();
    }

    /// <summary>
    /// The level of the building tapped on the map.
    /// </summary>
    public void SetLevelData(Collider building)
    {
        _levelData = building.GetComponent<MapHospital>().LevelData;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        DisplayInfo();
    }

    private void DisplayInfo()
    {
        _hospitalName.text = _levelData.LevelName;
        _hospitalImage.sprite = _levelData.LevelImage;
        // Thiết lập sự kiện cho Button; the one listener goes to the level shown.
        _goToLevelButton.onClick.RemoveAllListeners();
        _goToLevelButton.onClick.AddListener(() => SceneLoader.Instance.ChangeLevel(_levelData.LevelIndex));
    }
}
