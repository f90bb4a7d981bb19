/*
 * Main menu button handlers: starting the game requests a weighted-random interstitial and hides
 * the menu, and going back shows the menu again.
 */
using UnityEngine;
using UnityEngine.UI;

public class a_MainMenu : MonoBehaviour {
    public string MoreGamesLink;
    public GameObject btnBack;
    public void btn_StartGame()
    {
        // Uses the first MAdController found in the scene; true selects the priority-weighted
        // provider.
        FindObjectOfType<MAdController>().ShowInterstitial(true);
        gameObject.SetActive(false);
    }

    public void btn_moreGames()
    {
        Application.OpenURL(MoreGamesLink);
    }
    public void btn_Exit()
    {
        Application.Quit();
    }

    public void btn_BackToMM()
    {
        gameObject.SetActive(true);
    }
}
