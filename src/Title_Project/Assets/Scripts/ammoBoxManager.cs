using UnityEngine;

public class ammoBoxManager : MonoBehaviour
{
    /// <summary>
    /// Amount given on pickup: rounds for ammo boxes, health for health boxes.
    /// </summary>
    public float Value;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
