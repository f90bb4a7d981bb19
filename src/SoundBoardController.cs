/*
 * Pages sound buttons in groups of 12. Start activates one page button per page and fills page 1,
 * RefreshPage shows the entries of a chosen page, and Btn_PlaySound plays a clip from the current
 * page through the AudioSource on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBoardController : MonoBehaviour {

    public int bottomButtonsCount;
    public int ButtonsOnThisPageCount;

    public GameObject[] bottomBtns;
    public GameObject[] btnObjects;
    public Sprite DefaultSprite;

    public myBtn[] btns;
    [System.Serializable]
    public struct myBtn
    {
        public string title;
        public AudioClip snd;
        public Sprite spr;
    }

    private int pagenumber = 1, ButtonsCount = 12;

    void Start()
    {
        // Ceiling division: 30 entries give 30/12 = 2, plus one for the remainder 6, so 3 pages.
        bottomButtonsCount = (btns.Length/ButtonsCount);
        if (btns.Length % ButtonsCount != 0)
        {
            bottomButtonsCount++;
        }
        for (int i = 0; i < bottomButtonsCount; i++)
        {
            bottomBtns[i].SetActive(true);
        }
        RefreshPage(1);
    }

    public void RefreshPage(int page)
    {

        pagenumber = page;
        foreach (GameObject btnObject in btnObjects)
        {
            btnObject.SetActive(false);
        }
        // The last page shows the remainder, or a full 12 when the count divides evenly.
        if (bottomButtonsCount == pagenumber)
        {
            ButtonsOnThisPageCount = btns.Length % ButtonsCount;
            if (ButtonsOnThisPageCount == 0)
                ButtonsOnThisPageCount = ButtonsCount;
        }
        else
        {
            ButtonsOnThisPageCount = ButtonsCount;
        }
        for (int i = 0; i < ButtonsOnThisPageCount; i++)
        {
            btnObjects[i].SetActive(true);
            // The entry index is i + (page - 1) * 12, so on page 3 slot 0 reads entry 24.
            btnObjects[i].transform.Find("Text").GetComponent<Text>().text = btns[i + (page * ButtonsCount - ButtonsCount)].title;
            if ((btns.Length - (page * ButtonsCount - ButtonsCount) > i))
            {
                // Entries without a sprite use DefaultSprite.
                if (btns[i + (page * ButtonsCount - ButtonsCount)].spr == null)
                {
                    btnObjects[i].transform.Find("Image").GetComponent<Image>().sprite = DefaultSprite;
                }
                else
                {
                    btnObjects[i].transform.Find("Image").GetComponent<Image>().sprite = btns[i + (page * ButtonsCount - ButtonsCount)].spr;
                }
            }
        }
    }
    public void Btn_PlaySound(int number)
    {
        GetComponent<AudioSource>().Stop();
        // number is 1-based: on page 2, button 3 plays entry 2*12 - 12 + 3 - 1 = 14.
        GetComponent<AudioSource>().clip = btns[pagenumber * ButtonsCount - ButtonsCount + number - 1].snd;
        GetComponent<AudioSource>().Play();
    }
}
