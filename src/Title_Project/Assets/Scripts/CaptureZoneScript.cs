/*
 * Counts up a capture value while a Player-tagged collider is inside this trigger, and shows the
 * value rounded in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaptureZoneScript : MonoBehaviour
{
    public Text capturerate;
    private int capturecap = 5;
    private int caprate = 2;
    
    private float capturepercent = 0;
    private bool playerin;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerin)
        {
            // Grows by 1/caprate per second. With caprate 2, three seconds give 1.5, which ToInt32
            // rounds to 2.
            capturepercent += (Time.deltaTime / caprate);
            
            capturerate.text = System.Convert.ToString(System.Convert.ToInt32(capturepercent));
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerin = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerin = false;
        }
    }
}
