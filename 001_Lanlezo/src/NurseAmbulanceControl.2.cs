using System.Collections;
using System.Collections.Generic;
using Obvious.Soap;
using PathCreation;
using TMPro;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The ambulance bed sequence runs from Update and is driven by the _nurseBedStartFollow and
/// _returnGround flags.
/// </summary>
public class NurseAmbulanceControl : MonoBehaviour
{
    [SerializeField] private PathCreator pathCreator;
    [SerializeField] private PathCreator _nurseBedPath;
    
    [SerializeField] private float t = 0;
    [SerializeField] private float _speed;
    
    [SerializeField] private NurseAIControl _nurseAIControl;
    [SerializeField] private IntVariable patient;
    
    [SerializeField] private GameObject _healtySadRef;
    [SerializeField] private float patientUpgradeCoefficient;

    [SerializeField] private Animator _moneyStatue;
    
    [SerializeField] private Vector3 _bedMoveVector, _bedRotateVector, _bedStartLocationVector; 
    [SerializeField] private GameObject _nurseBed;
    [SerializeField] private Vector3 _nurseStandStartVector;
    [SerializeField] private Coroutine _nurseBedCoroutine;
    
    [SerializeField] private GameObject _nurseStand;

    [SerializeField] private GameObject _nurseBedParent, _nurseStandParent;
    
    [SerializeField] private bool _nurseBedStartFollow;
    [SerializeField] private bool _returnGround;
    private bool _changedHealty = false;
    
    [SerializeField] private ParticleControl _bedMoveParticleControl;
    
    [SerializeField] private GameObject _ambulanceColliderObject;

    [SerializeField] private GameObject _changeHealthyFirstVFX;
    [SerializeField] private GameObject _changeHealthySecondVFX;

    void Update()
    {
        // Re-read every frame, so a controller swapped with SetHealthyController takes effect at
        // once.
        _healtySadRef = _nurseAIControl.GetHealthySadController();

        // One-shot: the flag is cleared in the same frame, so CollectNurses runs once per raise.
        if (_nurseBedStartFollow)
        {
            CollectNurses();

            StartCoroutine(OpenHealtyBedInBit());
            _nurseBedStartFollow = false;
            _returnGround = false;
        }

        if (!_nurseBedStartFollow)
        {
            _nurseBedCoroutine = StartCoroutine(RunNurseBedGroundCoroutine());
        }

        if (_returnGround)
        {
            // The bed is lowered 0.058 per patient. With 10 patients, y is -0.68.
            _nurseBed.transform.localPosition = new Vector3(0, -0.1f - patient.Value * 0.058f, 0);
            
            ReturnNurseBedOnGround();

            // The target y is -9.65. Because _returnGround is cleared just below, this Lerp takes
            // only one step per raise.
            _healtySadRef.transform.localPosition = Vector3.Lerp(_healtySadRef.transform.localPosition, new Vector3(7.2f, -10 + 0.35f + 0 * 1.35f, 6.18f), 1f * Time.deltaTime);
            
            _changedHealty = true;
            _returnGround = false;
        }
        
        // Applies only above 6 patients and after a ground return has happened.
        if (patient.Value > 6 && _changedHealty && !_returnGround)
        {
            _bedMoveParticleControl.TriggerPlayParticle();
            
            // The target y is 1.28. The factor is 2.5 * deltaTime.
            _nurseBed.transform.localPosition = Vector3.Lerp(_nurseBed.transform.localPosition, new Vector3(0, 1.7f - 6 * 0.07f, 0), 0.05f * Time.deltaTime * 50);
            // The target y is -10 + 1.6 + 0.15 = -8.25.
            _healtySadRef.transform.localPosition = Vector3.Lerp(_healtySadRef.transform.localPosition, new Vector3(7.2f, -10 + 1.6f + (6 - 5) * 0.15f, 6.18f), 2f * Time.deltaTime);
        }
        
        HandleColliderVisibility();
    }

    private void HandleColliderVisibility()
    {
        // The collider hides at exactly 20. Above 20 its state is left as it was.
        if (patient.Value == 20)
        {
            _ambulanceColliderObject.SetActive(false);
        }
        else if (patient.Value < 20)
        {
            _ambulanceColliderObject.SetActive(true);
        }
    }

    /// <summary>
    /// The particle plays at 0.63 s and again at 1.33 s.
    /// </summary>
    IEnumerator OpenHealtyBedInBit()
    {
        yield return new WaitForSeconds(0.63f);
        _bedMoveParticleControl.TriggerPlayParticle();
        yield return new WaitForSeconds(0.7f);
        _bedMoveParticleControl.TriggerPlayParticle();
    }

    private void CollectNurses()
    {
        for (int i = 0; i < _nurseParent.transform.childCount; i++)
        {
            var nurseChild = _nurseParent.transform.GetChild(i).GetChild(0).GetChild(0);
            // This is an exact float comparison on z equal to 180. Nurses are appended with no
            // duplicate check, so each raise can count the same nurse again.
            if (nurseChild.localEulerAngles.z == 180 && nurseChild.parent.parent.position.z < transform.position.z + 11)
            {
                _nurses.Add(_nurseParent.transform.GetChild(i));
                patient.Value++;

                _changeHealthyFirstVFX.SetActive(true);
                _changeHealthySecondVFX.SetActive(true);
            }
        }
    }
    
    IEnumerator RunNurseBedGroundCoroutine()
    {
        yield return new WaitForSeconds(0.15f);

        _nurseBed.transform.parent = null;
        StartCoroutine(_nurseBedParent.GetComponent<AmplitudeCalculator>().RotateMe(transform.position.z + 9.5f, 0.5f));
        _nurseBed.transform.rotation = Quaternion.Euler(0, 90, 0);
        // The bed's world z becomes 15.5 behind this object, with x and y kept.
        _nurseBed.transform.position = new Vector3(_nurseBed.transform.position.x, _nurseBed.transform.position.y, transform.position.z - 15.5f);
        _nurseBed.transform.localScale = new Vector3(0.9f, 0.93f, 0.95f);
    }
    
    private void ReturnNurseBedOnGround()
    {
        _nurseBed.transform.parent = _nurseBedParent.transform;
        _nurseStand.transform.parent = _nurseStandParent.transform;

        _nurseBedParent.transform.position = new Vector3(0, -1.6f, -16.5f);
        // The local position overwrites the world position set on the previous line.
        _nurseBedParent.transform.localPosition = new Vector3(0, -1.6f, -16.5f);
        
        // The bed sinks 0.01 per patient.
        _nurseBed.transform.localPosition = new Vector3(-2.04f, -1.73f - patient.Value * 0.01f, 11.58f);
        _nurseBed.transform.localRotation = Quaternion.Euler(0, 270, 0);
        _nurseBed.transform.localScale = new Vector3(.74f, .74f, .74f);
        
        _nurseStand.transform.localPosition = new Vector3(-4.39f, -2 + 0.35f + 0 * 1.35f, 11.74f);
        _nurseStand.transform.localRotation = Quaternion.Euler(0, 270, 0);
        _nurseStand.transform.localScale = Vector3.one;
    }

    [SerializeField] private GameObject _nurseParent;
    [SerializeField] private List<Transform> _nurses = new List<Transform>();
}
