/*
 * Moves an ambulance along a path at a speed that eases toward a cap, then hides it. SetPaths must
 * run before either init method or the first Update, because all of them index _paths. Each init
 * resets speed and distance and derives the cap from the day's patient count.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class AmbulanceControl : MonoBehaviour
{
    private PathCreation.PathCreator[] _paths;
    private int _pathIndex;
    
    [SerializeField] private float MAX_SPEED;
    [SerializeField] private float _acceleration;
    private float _speed;
    private float _distanceTraveled;
    private bool _isMoving;
    private bool _isAccel;



    // Update is called once per frame
    void Update()
    {
        Move();
    }



    public void InitAmbulance()
    {
        _isMoving = false;
        
        transform.parent = GameplayManager.Instance.Environment;
        
        transform.localRotation = Quaternion.identity;
        _speed = 0;
        _distanceTraveled = 0;
        _isAccel = false;
        
        _pathIndex = 0;
        
        // The float casts avoid integer division. With 5 of 10 patients and a path length of 20,
        // the cap is 0.3 + 0.5 × 20 = 10.3; integer division would give 0.3.
        MAX_SPEED = 0.3f + ((float)GameplayManager.Instance.Patients / (float)GameplayManager.Instance.PatientLimitInDay) * _paths[0].path.length;
        
        _isMoving = true;
    }
    
    public void InitAmbulanceFirst(Transform firstSpawnPoint)
    {
        _isMoving = false;
        
        transform.parent = GameplayManager.Instance.Environment;

        transform.position = firstSpawnPoint.position;
        transform.rotation = firstSpawnPoint.rotation;
        
        _pathIndex = 0;
        _speed = 0;
        _distanceTraveled = 0;
        _isAccel = false;

        MAX_SPEED = 0.3f +
                    ((float)GameplayManager.Instance.Patients /
                     (float)GameplayManager.Instance.PatientLimitInDay) *
                    _paths[0].path.length;

        _isMoving = true;
    }
    
    public void SetPaths(PathCreation.PathCreator[] paths)
    {
        _paths = paths;
    }
    
    


    private void Move()
    {
        Accelerate();
        // Only distance is integrated here; the path turns it into a point and a rotation each
        // frame.
        _distanceTraveled += _speed * Time.deltaTime;

        transform.position = _paths[_pathIndex].path.GetPointAtDistance(_distanceTraveled);
        transform.rotation = _paths[_pathIndex].path.GetRotationAtDistance(_distanceTraveled);

        // Deactivates once the travelled distance reaches the MAX_SPEED value.
        if (_distanceTraveled >= MAX_SPEED) LeaveTheScene();
    }

    private void Accelerate()
    {
        if (_speed >= MAX_SPEED)
        {
            _speed = MAX_SPEED;
            return;
        }
        
        _isAccel = true;
        // Each frame closes a fraction acceleration × deltaTime of the gap, so speed approaches
        // the cap without passing it. From 0 toward 10 with a fraction of 0.1, speed becomes 1,
        // then 1.9.
        _speed = Mathf.Lerp(_speed, MAX_SPEED, _acceleration * Time.deltaTime);
    }

    public void LeaveTheScene()
    {
        _isMoving = false;
        
        gameObject.SetActive(false);
        
    }

}
