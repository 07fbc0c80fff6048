/*
 * Decides on each Start whether to show the rate-us dialog, using a play counter and the player's
 * last answer, both kept in PlayerPrefs. The dialog's buttons call eventHandler, which stores the
 * new answer and hides the dialog, then opens the store page or a support mail as needed.
 */
using UnityEngine;

public class RatingDialog : MonoBehaviour
{
    public GameObject RateUsDilog;
    public const string PREF_RATING_RESPONSE = "RATING_RESPONSE";
    public const string PREF_NO_OF_TIMES_PLAYED = "NO_OF_TIMES_PLAYED";

    public const int RATING_RESPONSE_RATEUS = 1;
    public const int RATING_RESPONSE_LATER = 2;
    public const int RATING_RESPONSE_NO = 3;

    void Start()
    {
        HideDilaog();

        // The counter goes back to 0 whenever GameManager's IsGameStart is still false, and the
        // flag is set so this happens only once until it is cleared again.
        if (!GameManager.Instance.IsGameStart)
        {
            GameManager.Instance.IsGameStart = true;
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }

        int play_count = PlayerPrefs.GetInt(PREF_NO_OF_TIMES_PLAYED, 0) + 1;
        PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, play_count);

        // With no saved answer the default is "later", so a fresh install shows the dialog when
        // the count reaches exactly 3. "Rate us" waits for 10 and "no" for 6. Showing the dialog
        // resets the count to 0, so the next Start counts 1 again.
        if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_RATEUS && play_count == 10)
        {
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);

        }
        else if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_LATER && play_count == 3)
        {
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);

        }
        else if (PlayerPrefs.GetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER) == RATING_RESPONSE_NO && play_count == 6)
        {
            showDilaog();
            PlayerPrefs.SetInt(PREF_NO_OF_TIMES_PLAYED, 0);
        }
    }
    private void showDilaog()
    {
        RateUsDilog.SetActive(true);
    }
    private void HideDilaog()
    {
        RateUsDilog.SetActive(false);
    }

    public void eventHandler(string btnTag)
    {
        switch (btnTag)
        {
            case "no":
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_NO);
                HideDilaog();
                SendMail();
                break;

            case "yes":
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_RATEUS);
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                HideDilaog();
                break;

            case "later":
                PlayerPrefs.SetInt(PREF_RATING_RESPONSE, RATING_RESPONSE_LATER);
                HideDilaog();
                break;
        }
    }

    public void SendMail()
    {
        string email = ConsoliAds.Instance.supportEmail;
        string subject = string.Empty;
        string body = MyEscapeURL(string.Empty);
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as "+", which a mailto link would show literally, so they are
        // turned into %20.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
