/*
 * Points an on-screen arrow image toward this object. UpdateArrow converts both positions to
 * screen space and normalizes the direction from the arrow to the object. RotateArrow then turns
 * the image about z. A true result from CheckOffScreen stops the update.
 */
using Obvious.Soap;
using UnityEngine;
using UnityEngine.UI;

public class ArrowControl : MonoBehaviour
{
    [SerializeField] private GameObject _arrowImage;

    private Vector3 _arrowScreenPoint;
    
    private Vector3 _objScreenPos; 
    
    private float _angleRad;
    private float _angleDeg;
    private Vector3 _direction;
    // Update is called once per frame
    void Update()
    {
    }
    
    
    
    private void UpdateArrow()
    {
        if (CheckOffScreen()) return;

        
        _objScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        _arrowScreenPoint = Camera.main.WorldToScreenPoint(_arrowImage.transform.position);
        _direction = (_objScreenPos - _arrowScreenPoint).normalized;

        RotateArrow();
        MoveArrow();

    }



    private bool CheckOffScreen()
    {
        return false;
    }

    private void RotateArrow()
    {
        float angle;

        int direction;
        
        if (_objScreenPos.x < _arrowScreenPoint.x)
        {
            angle = Mathf.Atan(_direction.y / -_direction.x);
            
            direction = -1;
        }
        else
        {
            angle = Mathf.Atan(_direction.x / _direction.y);
            
            direction = 1;
        }
        
        _angleRad = Mathf.Abs(angle);
        // The sign comes from the side the object is on. A direction of (0.6, 0.8) to the right
        // gives atan(0.75) ≈ 36.9°, while (-0.6, 0.8) gives -atan(0.8/0.6) ≈ -53.1°.
        _angleDeg = _angleRad * Mathf.Rad2Deg * direction;

        _arrowImage.transform.localRotation = Quaternion.Euler(0, 0, _angleDeg);
    }

    private void MoveArrow()
    {
    }
}
