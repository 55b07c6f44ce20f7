using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChoosePresent : MonoBehaviour
{
    public GameObject present;
    public int scene;

    // Start is called before the first frame update
    void Start()
    {
        // A present is shown only when its scene number is within the unlock level, which is 1
        // before any unlock.
        if (scene <= PlayerPrefs.GetInt("Unlocks", 1))
        {
            present.SetActive(true);
        }
        else
        {
            present.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
