/*
 * Runs a twenty-card memory game. Start fills Buttons from the twenty inspector fields and
 * shuffles two copies of ten sprites into rndSprites, so index k of both lists describes the same
 * card. Each click calls buttonSprite with a 1-based card number. That method reveals cards,
 * judges the previous pair when a new click arrives, and records matched indices in touched.
 * Update watches touched and reset to end the round, save the scores and load scene 4.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Initialization : MonoBehaviour
{
    private int matches;
    public AudioSource unwrap;

    public Button button1;
    public Button button2;
    public Button button3;
    public Button button4;
    public Button button5;
    public Button button6;
    public Button button7;
    public Button button8;
    public Button button9;
    public Button button10;
    public Button button11;
    public Button button12;
    public Button button13;
    public Button button14;
    public Button button15;
    public Button button16;
    public Button button17;
    public Button button18;
    public Button button19;
    public Button button20;

    /// <summary>
    /// Entry num - 1 is the button that calls buttonSprite(num); the list is filled once in Start.
    /// </summary>
    List<Button> Buttons = new List<Button>();
    public Sprite present;
    public Sprite gingerBoi; public Sprite juleHjerte; public Sprite juleKugle; public Sprite juleLys; public Sprite juleSok; public Sprite juleTrae; public Sprite slikStok; public Sprite slaede; public Sprite sneMand; public Sprite stjerne;   List<Sprite> Sprites = new List<Sprite>();


    /// <summary>
    /// Face sprite of each card, with the same indexing as Buttons; a card shows present until it
    /// is revealed.
    /// </summary>
    List<Sprite> rndSprites = new List<Sprite>();
    /// <summary>
    /// A pair is judged only on the click after both cards were revealed, so they stay visible
    /// until then. Example: clicks 3 then 7 reveal both cards; clicking 12 compares 0-based cards 2
    /// and 6, locks them or turns them back, and then reveals card 11.
    /// </summary>
    public void buttonSprite(int num)
    {
        if (reset.Count == 2)
        {
            // Sprite references are compared, so two cards match when they were dealt the same
            // sprite asset.
            if (Buttons[reset[0]].image.sprite == Buttons[reset[1]].image.sprite)
            {
                touched.Add(reset[0]);
                touched.Add(reset[1]);
                matches++;
            }
            else
            {
                Buttons[reset[0]].image.sprite = present;
                Buttons[reset[1]].image.sprite = present;
            }
            // Emptying reset here lets the current click start a new pair; if it hits one of the
            // two cards just turned back, that card is reopened.
            reset.RemoveRange(0,2);
        }
        // Cards whose index is in touched are locked face up, and clicks on them do nothing.
        bool draw=true;
        for (int i = 0; i < touched.Count; i++)
        {
            if(touched [i] == num - 1)
            {
                draw = false;
            }
        }
        if (draw == true)
        {
            if (reset.Count == 1)
            {
                // Clicking the single open card again is ignored, so a pair always holds two
                // different indices.
                if (num -1 != reset[0])
                {
                    unwrap.Play();
                    reset.Add(num - 1);
                    Buttons[num - 1].image.sprite = rndSprites[num - 1];
                }
            }
            else
            {
                unwrap.Play();
                reset.Add(num - 1);
                Buttons[num - 1].image.sprite = rndSprites[num - 1];
            }
        }
    }
    /// <summary>
    /// 0-based indices of face-up cards still waiting to be judged; it holds zero, one or two
    /// entries.
    /// </summary>
    List<int> reset = new List<int>();
    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }
   
    void Start()
    {
        Buttons.Add(button1);
        Buttons.Add(button2);
        Buttons.Add(button3);
        Buttons.Add(button4);
        Buttons.Add(button5);
        Buttons.Add(button6);
        Buttons.Add(button7);
        Buttons.Add(button8);
        Buttons.Add(button9);
        Buttons.Add(button10);
        Buttons.Add(button11);
        Buttons.Add(button12);
        Buttons.Add(button13);
        Buttons.Add(button14);
        Buttons.Add(button15);
        Buttons.Add(button16);
        Buttons.Add(button17);
        Buttons.Add(button18);
        Buttons.Add(button19);
        Buttons.Add(button20);

        Sprites.Add(gingerBoi);
        Sprites.Add(juleHjerte);
        Sprites.Add(juleKugle);
        Sprites.Add(juleLys);
        Sprites.Add(juleSok);
        Sprites.Add(juleTrae);
        Sprites.Add(slikStok);
        Sprites.Add(slaede);
        Sprites.Add(sneMand);
        Sprites.Add(stjerne);
        Sprites.Add(gingerBoi);
        Sprites.Add(juleHjerte);
        Sprites.Add(juleKugle);
        Sprites.Add(juleLys);
        Sprites.Add(juleSok);
        Sprites.Add(juleTrae);
        Sprites.Add(slikStok);
        Sprites.Add(slaede);
        Sprites.Add(sneMand);
        Sprites.Add(stjerne);

        // Picks one of the i sprites left and removes it, so each entry is dealt exactly once. The
        // first pick comes from indices 0 to 19 and the last from index 0, which leaves Sprites
        // empty.
        for (int i = 20; i > 0; i--)
        {
            int random = Random.Range(0, i);
            rndSprites.Add(Sprites[random]);
            Sprites.RemoveAt(random);
        }
    }

    // Update is called once per frame
    private List<int> touched = new List<int>();
    /// <summary>
    /// touched grows by two per matched pair, so 18 means nine pairs are locked. The two cards then
    /// revealed in reset must be the last pair, so the round ends without a further click.
    /// </summary>
    void Update()
    {
        if (touched.Count == 18 && reset.Count == 2)

        {
            float score = Time.timeSinceLevelLoad;
            // Lower times are better; the 9999999 default makes the first finished game set the
            // high score.
            if (score < PlayerPrefs.GetFloat("HighScore", 9999999f))
            {
                PlayerPrefs.SetFloat("HighScore", score);
            }
            PlayerPrefs.SetFloat("LastScore", score);

            int gamesPlayed = PlayerPrefs.GetInt("GamesPlayed") + 1;
            PlayerPrefs.SetInt("GamesPlayed", gamesPlayed);
            
            // Unlocks is raised only at exactly the 5th and 15th finished game; ChoosePresent
            // shows a present whose scene value is at most Unlocks, which defaults to 1.
            if(PlayerPrefs.GetInt("GamesPlayed") == 5)
            {
                PlayerPrefs.SetInt("Unlocks", 2);
            }
            if (PlayerPrefs.GetInt("GamesPlayed") == 15)
            {
                PlayerPrefs.SetInt("Unlocks", 3);
            }
            SceneManager.LoadScene(4);
        }
    }
}
