using UnityEngine;

public class script : MonoBehaviour
{
    public int i;

    // Start is called before the first frame update
    void Start()
    {
        // Logs the value set in the Inspector once at start.
        print(i);
   }

    // Update is called once per frame
    void Update()
    {
        
    }
}
