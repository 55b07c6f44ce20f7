using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gamesplayed : MonoBehaviour
{
    public Text games;

    // Start is called before the first frame update
    void Start()
    {      
        // Shows 0 until the first game is finished.
        games.text = PlayerPrefs.GetInt("GamesPlayed", 0).ToString();                       
     }

    // Update is called once per frame
    void Update()
    {
        
    }
}
