/*
 * Turns this object toward target in LateUpdate, after that frame's Update-driven movement. Smooth
 * mode slerps toward a look rotation with optional per-component freezing; the other mode snaps so
 * that the object's back faces the target and eases alpha by distance.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At CS")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping = 6.0f;
    public bool smooth = true;
    Color color;
    private float alpha = 1.0f;
    public float minDistance = 10.0f;
    public string property = string.Empty;
    private Transform _myTransform;

    //Bloqueo rotación:
    public bool freezeX;
    public bool freezeY;
    public bool freezeZ;
    /// <summary>
    /// Freezing copies raw quaternion components from this field, not Euler angles; nothing here
    /// assigns it, so frozen components take 0.
    /// </summary>
    private Vector3 rotation;
    void Awake()
    {
        this._myTransform = transform;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
        if (target)
        {

            if (smooth)
            {
                // Look at and dampen the rotation
                var rotation = Quaternion.LookRotation(target.position - _myTransform.position);
                if (freezeX)
                {
                    rotation.x = this.rotation.x;
                }
                if (freezeY)
                {
                    rotation.y = this.rotation.y;
                }
                if (freezeZ)
                {
                    rotation.z = this.rotation.z;
                }
                // With damping 6 at 60 fps, t is 0.1, which closes about a tenth of the remaining
                // angle each frame.
                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // Just lookat
                this._myTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target.position.x, target.position.y, target.position.z) - _myTransform.position).normalized);
                float distance = Vector3.Distance(target.position, _myTransform.position);
                if (distance < minDistance)
                {
                    // Fades toward 0 inside minDistance and back toward 1 outside it, covering
                    // deltaTime*2 of the gap per frame.
                    alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
                }
                else
                {
                    alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
                }
            }
        }
    }
}
