using Obvious.Soap;
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using PathCreation;

/// <summary>
/// Adds a robot mode. It moves along a path in FixedUpdate, lifts off at the end, then drops back
/// to the start and repeats.
/// </summary>
public class NurseERControl : NurseAIControl
{
    /// <summary>
    /// These fields hide the base fields of the same names. Base methods keep reading their own
    /// copies.
    /// </summary>
    [SerializeField] private IntVariable mechanicalPerson, patientCount;
    private bool _machanicalPerson = false, _isWorking = false, _isReturning = false, _returnStartPosition = false;

    [SerializeField] private EndOfPathInstruction _endOfPathInstruction;
    
    [SerializeField] private PathCreator _mechanicalNursePath, _mechanicalNurseReturnPath;
    private float t = 0;

    [SerializeField] private Vector3 healtyStartVector, sadStartVector;

    [SerializeField] private GameObject _robot;
    [SerializeField] private GameObject _returnRobotEnd;
    
    [SerializeField] private GameObject _healty, _healtyTemp;
    [SerializeField] private Vector3 _healtyVector, _healtyTempVector;
    
    [SerializeField] private GameObject _sad, _sadTemp;
    [SerializeField] private Vector3 _sadVector, _sadTempVector;
    
    [SerializeField] private Vector3 _deviceResetVector, _robotResetVector, _robotResetVector2, _robotResetVector3;

    [SerializeField] private Transform _checkerOBJ;
    
    [SerializeField] private AmplitudeCalculator _amplitudeCalculator;
    
    [SerializeField] private ParticleControl _deviceParticleControl, _spawnRobotParticleControl;

    private void FixedUpdate()
    {
        if (_machanicalPerson)
        {
            if (_isWorking)
            {
                // Advancing 0.2 per second means reaching 0.97 takes about 4.85 s.
                t += Time.fixedDeltaTime * 0.2f;
                
                transform.position = _mechanicalNursePath.path.GetPointAtTime(t, EndOfPathInstruction.Stop) + new Vector3(0, 0.2f, 0);

                Quaternion targetRotation = Quaternion.LookRotation(_mechanicalNursePath.path.GetDirectionAtTime(t, EndOfPathInstruction.Stop));
                
                _characterGraphic.transform.rotation = Quaternion.Slerp(_characterGraphic.transform.rotation, targetRotation, 4f * Time.fixedDeltaTime);
                
                Debug.Log(t);
                // Clearing _isWorking makes the unload below run once per trip.
                if (t > 0.97f)
                {
                    _isWorking = false;
                    _isReturning = true;
                    
                    // Each child on the sign lowers patientCount by one. The localPosition then
                    // overrides the world position: with a height of 0.3, child 2 sits at y 0.6.
                    for (int i = 0; i < _healtySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.childCount; i++)
                    {
                        patientCount.Value--;
                        
                        _healtySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.GetChild(i).transform.position = transform.position + new Vector3(0, 1.8f, 0);
                        _healtySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.GetChild(i).transform.localPosition = new Vector3(0, i * _characterStackHeightIncreaseNumber, 0);
                    }
                }
            }
            
            if (_isReturning)
            {
                if (transform.position.y > 5f)
                {
                    _isReturning = false;
                    _returnStartPosition = true;
                }
                else
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the factor is
                    // 2.4 * fixedDeltaTime.
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 30, transform.position.z - 1f), 0.06f * Time.deltaTime * 40f);
                }
                
                Debug.Log(t);
            }
            
            if (_returnStartPosition)
            {
                // Resets the path time so the next trip starts at the beginning of the path.
                t = 0;

                _deviceParticleControl.TriggerPlayAndStopParticle();

                transform.position = new Vector3(-0.04f, 30, 10);
                
                transform.localPosition = new Vector3(-0.04f, 30, 10);
                
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 1f, transform.position.z), 0.06f * Time.deltaTime * 40f);
                
                if (transform.position.y < 1.03f)
                {
                    transform.position = new Vector3(-0.04f, 1, 10);
                    transform.localPosition = new Vector3(-0.04f, 1, 10);
                    ResetHealtyTabelas();
                    _isWorking = true;
                    _returnStartPosition = false;

                    _spawnRobotParticleControl.TriggerPlayParticle();
                }
            }
        }
        
        if (_robot != null)
        {
            // The robot sits 7 below and 3.2 behind this object's local position.
            _robot.transform.position = new Vector3(transform.localPosition.x, 
                -2f * 5f + 3f + transform.localPosition.y, 
                transform.localPosition.z - 3.2f);
        }
        
        if (_healtySadController != null && _robot != null)
        {
            // The sign is held 12 above and 1 ahead of the robot.
            _healtySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.position = _robot.transform.position + new Vector3(0, 12, 1f);
        }
    }

    [SerializeField] private ParticleControl _toolParticleControl;
    [SerializeField] private DOTweenAnimation _toolAnimationControl;

    public void OpenMechanicalPerson()
    {
        // ResetHealtyTabelas runs first and clears _robot. It needs _healtySadController assigned
        // before this call.
        ResetHealtyTabelas();

        if (_intelligentRobotPath.path != null)
        {
            _machanicalPerson = true;
            _isWorking = true;
            _isReturning = false;
            
            _robot = _checkerOBJ.GetChild(0).gameObject;

            // Child 2 of the robot becomes the controller, and later calls act on it.
            _healtySadController = _checkerOBJ.GetChild(0).GetChild(2).gameObject;
            _healtySadController.GetComponent<HealthySadController>()._healtySadTabela.transform.position = _robot.transform.position + new Vector3(0, 12, 1f);

            soundConrol.PlayOneShot();
            
            _toolParticleControl.TriggerPlayParticle();
            _toolAnimationControl.DORestart();
        }
    }

    [SerializeField] private SoundConrol soundConrol;

    /// <summary>
    /// Restores the sign children's local positions and world rotations, and stops FixedUpdate from
    /// placing the robot.
    /// </summary>
    public void ResetHealtyTabelas()
    {
        _healtySadController.transform.GetChild(2).GetChild(0).localPosition = _healtyVector;
        _healtySadController.transform.GetChild(2).GetChild(1).localPosition = _healtyTempVector;
        _healtySadController.transform.GetChild(3).GetChild(0).localPosition = _sadVector;
        _healtySadController.transform.GetChild(3).GetChild(1).localPosition = _sadTempVector;

        // Parents are rotated before their children. Rotating a parent afterwards would move the
        // children's world rotations again.
        _healtySadController.transform.GetChild(2).transform.eulerAngles = new Vector3(0, 0, 180);
        _healtySadController.transform.GetChild(2).GetChild(0).transform.eulerAngles = new Vector3(0, 0, 180);
        _healtySadController.transform.GetChild(2).GetChild(1).transform.eulerAngles = new Vector3(0, 0, 180);
        _healtySadController.transform.GetChild(3).transform.eulerAngles = new Vector3(0, 0, 180);
        _healtySadController.transform.GetChild(3).GetChild(0).transform.eulerAngles = new Vector3(0, 0, 180);
        _healtySadController.transform.GetChild(3).GetChild(1).transform.eulerAngles = new Vector3(0, 0, 180);
        
        _robot = null;

        _healty = null; _sad = null;
    }

    [SerializeField] private PathCreator _intelligentRobotPath;
    /// <summary>
    /// A separate field from the private one in NurseAIControl. Base methods such as OnTriggerStay
    /// use that one.
    /// </summary>
    [SerializeField] private GameObject _healtySadController;
}
