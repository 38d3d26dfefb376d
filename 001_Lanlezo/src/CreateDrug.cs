using System.Collections;
using UnityEngine;

/// <summary>
/// A drug the player hands over: it appears by the player and flies to the bed, where it is used up.
/// </summary>
public static class CreateDrug
{
    private const float FLIGHT_TIME = 0.3f;

    public static IEnumerator Create(MainManager.Drug drug, Transform parent, Vector3 localPosition, Transform target)
    {
        GameObject drugObject = Object.Instantiate(drug.Prefab, parent);
        drugObject.transform.localPosition = localPosition;
        Vector3 start = drugObject.transform.position;
        for (float t = 0; t < FLIGHT_TIME; t += Time.deltaTime)
        {
            drugObject.transform.position = Vector3.Lerp(start, target.position, t / FLIGHT_TIME);
            yield return null;
        }
        Object.Destroy(drugObject);
    }
}
