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
    private void Update()
    {
        if (view.transform.rotation.x > UpperRange)
        {
            while (view.transform.rotation.x > UpperRange)
            {
                this.view.transform.Rotate(new Vector3(-0.1f, 0, 0));
            }
        }
        if (view.transform.rotation.x < LowerRange)
        {
            while (view.transform.rotation.x < LowerRange)
            {
                this.view.transform.Rotate(new Vector3(0.1f, 0, 0));
            }
        }
    }

}
