using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public Text timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Raw seconds since this scene loaded, unrounded. This is the same clock the score is
        // taken from.
        timer.text = Time.timeSinceLevelLoad.ToString();
        
    }
}
