/*
 * Keeps a camera's pitch between LowerRange and UpperRange: each frame it leaves the range, the
 * camera is rotated back in 0.1-degree steps.
 */
using UnityEngine;

public class CameraClamp : MonoBehaviour
{
    public Camera view;
    public float UpperRange;
    public float LowerRange;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// DeltaAngle maps the 0–360 Euler x angle onto -180..180, so 350 degrees reads as -10.
    /// </summary>
    float pitch => Mathf.DeltaAngle(0, view.transform.rotation.eulerAngles.x);

    private void Update()
    {
        if (pitch > UpperRange)
        {
            while (pitch > UpperRange)
            {
                this.view.transform.Rotate(new Vector3(-0.1f, 0, 0));
            }
        }
        if (pitch < LowerRange)
        {
            while (pitch < LowerRange)
            {
                this.view.transform.Rotate(new Vector3(0.1f, 0, 0));
            }
        }
    }

}
