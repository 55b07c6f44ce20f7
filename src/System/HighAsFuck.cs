using UnityEngine;
using UnityEngine.UI;

public class HighAsFuck : MonoBehaviour
{
    public Text high;
    // Start is called before the first frame update
    void Start()
    {
        // Shows 0 until a game has been finished.
        high.text = PlayerPrefs.GetFloat("HighScore", 0).ToString() + " s." ;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
