/*
 * Drives the main menu. The chosen colour is stored in PlayerPrefs under Colour, defaults to 1,
 * and doubles as the scene index that Play loads. The three colour buttons are drawn dimmed, with
 * the selected one at full opacity. Start sets this up once, and Update reapplies it every frame
 * so a ChangeColour click shows at once. The stored best time is shown in highScore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class background : MonoBehaviour
{
    public Button red;
    public Button blue;
    public Button golden;

    public Sprite redS;
    public Sprite blueS;
    public Sprite goldenS;

    public Text highScore;

    public void Play()
    {
        
        // Loads the scene whose build index equals the stored colour, so colours 1 to 3 map to
        // scenes 1 to 3.
        SceneManager.LoadScene(PlayerPrefs.GetInt("Colour", 1));
    }

   /// <summary>
   /// Stores the value passed in and nothing more; the highlight follows on the next Update.
   /// </summary>
   public void ChangeColour(int scene)
    {
        PlayerPrefs.SetInt("Colour", scene);
    }

    public void Highscore()
    {
        // Scene 4 is the same scene Initialization loads after a finished round.
        SceneManager.LoadScene(4);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }

    void Start()
    {
        highScore.text = PlayerPrefs.GetFloat("HighScore", 0).ToString() + " s";
        // ColorBlock is a struct, so each change is made on a copy and then assigned back to the
        // button. Alpha 90 of 255 leaves a button about 35% opaque.
        ColorBlock colorVar = red.colors;
        colorVar.normalColor = new Color32(255, 255, 255, 90);
        red.colors = colorVar;
        colorVar= blue.colors;
        colorVar.normalColor = new Color32(255, 255, 255, 90);
        blue.colors = colorVar;
        colorVar = golden.colors;
        colorVar.normalColor = new Color32(255, 255, 255, 90);
        golden.colors = colorVar;

        switch (PlayerPrefs.GetInt("Colour", 1))
        {
            // A stored value outside 1 to 3 leaves all three buttons dimmed.
            default:
                break;
               
            case 1:
                colorVar = red.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                red.colors = colorVar;
                break;
               
            case 2:
                colorVar = blue.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                blue.colors = colorVar;
                break;
              
            case 3:
                colorVar = golden.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                golden.colors = colorVar;
                break;

        }

    }

    // Update is called once per frame
    void Update()
    {
        // Each case dims the other two buttons and raises the chosen one to full alpha. An unknown
        // value changes nothing and keeps the look Start set.
        ColorBlock colorVar = golden.colors;
        switch (PlayerPrefs.GetInt("Colour", 1))
        {
            default:
                break;

            case 1:
                colorVar = blue.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                blue.colors = colorVar;
                colorVar = golden.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                golden.colors = colorVar;
                colorVar = red.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                red.colors = colorVar;

                break;
            case 2:
                colorVar = golden.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                golden.colors = colorVar;
                colorVar = red.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                red.colors = colorVar;
                colorVar = blue.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                blue.colors = colorVar;
                break;
            case 3:
                colorVar = red.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                red.colors = colorVar;
                colorVar = blue.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 90);
                blue.colors = colorVar;
                colorVar = golden.colors;
                colorVar.normalColor = new Color32(255, 255, 255, 255);
                golden.colors = colorVar;
                break;


        }
    }
}
