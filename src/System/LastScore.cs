using UnityEngine;
using UnityEngine.UI;

public class LastScore : MonoBehaviour
{
    public Text lastScore;
    // Start is called before the first frame update
    void Start()
    {
        // Shows 0 until a game has been finished.
        lastScore.text = PlayerPrefs.GetFloat("LastScore", 0).ToString() + " s." ;
    }
   
}
