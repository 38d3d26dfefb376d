/*
 * Shows AdController's interstitial debug values on screen text fields. Update writes the
 * interstitial spawn timer into _adCounter every frame. The other public methods each pass one
 * text field and a value or fixed string to ShowText. ShowText shows it for 1.5 seconds and then
 * clears it. Each call starts its own coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AdControllerTest : Singleton<AdControllerTest>
{
    [SerializeField] TMP_Text _tryParseSpawnInterval;
    [SerializeField] TMP_Text _spawnInterval;
    [SerializeField] TMP_Text _adCounter;
    [SerializeField] TMP_Text _adReady;
    [SerializeField] TMP_Text _tryShow;
    [SerializeField] TMP_Text _showSuccess;

    private void Update()
    {
        _adCounter.text = $"{AdController.Instance.InterSpawnTimer}";
    }

    public void ShowSpawnInterval()
    {
        StartCoroutine(
            ShowText(_spawnInterval, $"{AdController.Instance.InterSpawnInterval}")
            );
    }

    public void ShowTryParseFail()
    {
        StartCoroutine(
            ShowText(_tryParseSpawnInterval, "null is not declared")
        );
    }

    public void ShowAdReady(bool isReady)
    {
        StartCoroutine(
            ShowText(_adReady, $"{isReady}")
        );
    }

    public void ShowTryShow()
    {
        StartCoroutine(
            ShowText(_tryShow, "true")
        );
    }

    public void ShowShowSuccess()
    {
        StartCoroutine(
            ShowText(_showSuccess, "true")
        );
    }
    
    private IEnumerator ShowText(TMP_Text textAsset, string text)
    {
        textAsset.text = text;
        // The wait is real time scaled by Time.timeScale, since WaitForSeconds follows scaled
        // time.
        yield return new WaitForSeconds(1.5f);
        textAsset.text = string.Empty;
    }
}
