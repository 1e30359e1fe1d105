/*
 * Shows a series of tutorial panels while game time is paused. Start freezes time and writes the
 * first heading and text. Each later call to TutorialMessage advances a step counter and rewrites
 * the same two child text objects. Step 3 shows a cartoon image and step 4 hides it again. The
 * last step hides the panel and restores normal time.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NewGameMessage : MonoBehaviour		//Initial Welcome Message
{
    /// <summary>
    /// Step counter: Start leaves it at 2, so the first TutorialMessage call shows the second
    /// panel, and each branch below sets the next value (2→3→4→5→6).
    /// </summary>
    int count = 1;

    void Start()
    {
        // A time scale of 0 also blocks gameplay, because Offline.Update only handles input, the
        // clock and the game-over check while Time.timeScale is not 0.
        Time.timeScale = 0; //first screen message
        // transform.Find with a plain name only searches direct children; if the child is missing,
        // reading .gameObject throws a NullReferenceException.
        GameObject Heading = gameObject.transform.Find("MessageHeading").gameObject;
        GameObject Text = gameObject.transform.Find("MessageText").gameObject;
        Heading.GetComponent<TextMeshProUGUI>().text = "How to increase IQ & memory";
        Text.GetComponent<TextMeshProUGUI>().text = "<b>Current mind level mind manager helps you to improve your mind level by:</b>\n\n" +
            "<b>1.</b> Playing more games in play and improve section.\n\n" +
            "<b>2.</b> Play more attentively."; //initial message
        count = 2;
    }
    public void TutorialMessage()
    {
        // The branches are checked against the current count, so exactly one panel change happens
        // per call.
        if (count == 2)     //Second Message
        {
            GameObject Heading = gameObject.transform.Find("MessageHeading").gameObject;
            GameObject Text = gameObject.transform.Find("MessageText").gameObject;
            Heading.GetComponent<TextMeshProUGUI>().text = "How to play";
            Text.GetComponent<TextMeshProUGUI>().text = "Game have 32 pieces and 33 holes.\n\n" +
                "You have to play this game until one piece is left.\n\n" +
                "You have to left one piece.";
            count = 3;
        }
        else if (count == 3)        //Third Message
        {
            // Gameobject for respective image of the tutor
            gameObject.transform.Find("Cartoon").GetComponent<Image>().enabled = true;
            // The cartoon image is turned on just before this branch's text, and the next step
            // turns it off, so only this panel shows it.
            GameObject Heading = gameObject.transform.Find("MessageHeading").gameObject;
            GameObject Text = gameObject.transform.Find("MessageText").gameObject;
            Heading.GetComponent<TextMeshProUGUI>().text = "Welcome Message";
            Text.GetComponent<TextMeshProUGUI>().text = "Hey! welcome to the real mind game.\n\n" +
                "I am mind manager and your tutor to teach how you play this game and improve your mind.";
            count = 4;
        }
        else if (count == 4)
        {
            gameObject.transform.Find("Cartoon").GetComponent<Image>().enabled = false;
            GameObject Heading = gameObject.transform.Find("MessageHeading").gameObject;
            GameObject Text = gameObject.transform.Find("MessageText").gameObject;
            Heading.GetComponent<TextMeshProUGUI>().text = "Introduction";
            Text.GetComponent<TextMeshProUGUI>().text = "Mind manager is real mind game used by the psycologists to improve:\n\n" +
                "IQ (Intelligence Quotient)\n\n" +
                "Memorizing ability\n\n" +
                "Mind concious\n\n" +
                "Mind Subconcious";
            count = 5;
        }
        else if (count == 5)
        {
            // Only the body text changes here, so the heading still reads "Introduction" from the
            // previous step.
            GameObject Text = gameObject.transform.Find("MessageText").gameObject;
            Text.GetComponent<TextMeshProUGUI>().text = "Click next to start tutorial";
            count = 6;
        }
        else if (count == 6)
        {
            // Deactivating the panel and setting the time scale back to 1 resumes gameplay. The
            // count stays 6, so any further call would run this branch again.
            gameObject.SetActive(false);
            Time.timeScale = 1; //make the screen active
        }
    }
}
