/*
 * Layer indices for patients and nurses, looked up by name once.
 */
using UnityEngine;

public class GameLayers
{
    public static int PATIENT = LayerMask.NameToLayer("Patient");
    public static int NURSE = LayerMask.NameToLayer("Nurse");
}
