/*
 * Runs the level-select screen. Level buttons are children of Levels, each with a lock overlay as
 * its second child, and a level counts as playable when that overlay is hidden. Start unhides the
 * first UnlockLevels buttons, saving 1 as the count if none exists. Picking a playable button
 * highlights it, records its 1-based number in lastno and loads the career scene through OnPlay.
 * OnNext and OnPrevious cycle through levelObjects, showing one entry at a time and wrapping at
 * both ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    private int lastno;
    public GameObject Levels;
    public GameObject Loading;
    [Header("Last Prefab To Active")]
    public GameObject _Back;
    int selectedIndex=0;
    [Header("Coins Text")]
    public Text Coins_Text;
    
    [Space]


    private Sprite NormalImg;

    public GameObject[] levelObjects;

    void Start()
    {
        
        Coins_Text.text = PlayerPrefs.GetInt("Coins").ToString();
        lastno = 0;
        int unlockedLevels = PlayerPrefs.GetInt("UnlockLevels");
        NormalImg = Levels.transform.GetChild(0).gameObject.GetComponent<Image>().sprite;

        // A missing key reads as 0, so on a fresh install 1 is saved and the first level is always
        // playable.
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
            PlayerPrefs.SetInt("UnlockLevels", 1);
        }

        // Hides the lock overlay on the first unlockedLevels buttons; more unlocked levels than
        // buttons would throw.
        for (int i = 0; i < unlockedLevels; i++)
        {
            Levels.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
    }

    public void OnPrevious()
    {

        if (selectedIndex == 0)
        {
            // Wraps from the first entry to the last; for example, with 4 entries index 0 becomes
            // 3.
            selectedIndex = levelObjects.Length - 1;

            levelObjects[0].SetActive(false);
            levelObjects[selectedIndex].SetActive(true);
        }
        else
        {

            levelObjects[selectedIndex].SetActive(false);
            selectedIndex--;
            levelObjects[selectedIndex].SetActive(true);

        }
    }

    public void OnLevelSelect(int no)
    {
        // no is 1-based, so button no - 1 is the one chosen; it responds only when its lock
        // overlay is inactive.
        if (!Levels.transform.GetChild(no - 1).GetChild(1).gameObject.activeInHierarchy)
        {
            if (lastno != 0)
            {
                lastno -= 1;
            }

            Levels.transform.GetChild(lastno).gameObject.GetComponent<Image>().color = Color.white;
            Levels.transform.GetChild(no - 1).gameObject.GetComponent<Image>().color = Color.gray;
            
            // lastno stays 0 until a level is picked, and OnPlay treats 0 as nothing selected.
            lastno = no;
          
            OnPlay();
            if (PlayerPrefs.GetString("DevelopmentMode") == "false")
            {
                AdsManager.Instance.showInterstatial();

            }
        }
    }

    public void OnPlay()
    {
        if (lastno != 0)
        {

            
            Loading.SetActive(true);

            // Both values are written before the synchronous LoadScene call, so they are already
            // in PlayerPrefs when the next scene starts.
            PlayerPrefs.SetInt("Mode", 1);
            PlayerPrefs.SetInt("LevelNo", lastno);
            SceneManager.LoadScene("GamePlay-Career");
        }

    }

    public void OnBack()
    {
        _Back.SetActive(true);
        transform.parent.gameObject.SetActive(false);
    }

    public void OnNext()
    {
        

        // At the last entry the else branch hides it and wraps back to index 0.
        if (selectedIndex < levelObjects.Length - 1)
        {
            selectedIndex++;
            levelObjects[selectedIndex-1].SetActive(false);
            levelObjects[selectedIndex].SetActive(true);
        }
        else
        {
            levelObjects[selectedIndex].SetActive(false);
            levelObjects[0].SetActive(true);
            selectedIndex =0;
        }
    }
}
