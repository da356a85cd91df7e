/*
 * Shows a loading screen with an image, then changes scene: from the main menu it loads the
 * selected quest's map, and from any other scene it goes back to the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILoadingPanel : Singleton<UILoadingPanel>
{
    public bool IsActive = false;

    [SerializeField] private UITexture texMissionImage;

    public void LoadLevel(string texName)
    {
        // Every descendant, including inactive ones and this object itself, is turned on before
        // the fade-in plays.
        IsActive = true;
        texMissionImage.mainTexture = Resources.Load<Texture>(texName);
        foreach (Transform component in transform.GetComponentsInChildren<Transform>(true))
        {
            component.gameObject.SetActive(true);
        }
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenAlpha>().PlayForward();

        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            Debug.Log("Saving stats on loading");
            Singleton<MenuManager>.Instance.SaveStats();
            // Stats are saved first, and LazyLoad runs 1.5 seconds later by name through Invoke.
            Invoke("LazyLoad", 1.5f);
        }
        else
        {
			// WaitForSeconds counts scaled time, so a time scale of 0 would stop WaitAndLoad from
			// ever finishing.
			Time.timeScale = 1f;
            StartCoroutine(WaitAndLoad());
        }
    }

    IEnumerator WaitAndLoad()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("MainMenu");
    }

    private void LazyLoad()
    {
        // While the tutorial is unfinished, the quest's map loads directly; once it is finished, a
        // selected quest with an empty MapName loads a random scene, and with no quest selected
        // nothing loads. Each path that loads stores the quest ID under "curr_q_id".
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            if (!Singleton<UITutorialManager>.Instance.CheckFinished())
            {
                SaveManager.SetString("curr_q_id", Singleton<MenuManager>.Instance.CurrentlySelectedQuest.GetQuestID());
                SceneManager.LoadScene(Singleton<MenuManager>.Instance.CurrentlySelectedQuest.MapName);
            }
            else
            {
                if (Singleton<MenuManager>.Instance.CurrentlySelectedQuest != null)
                {
                    SaveManager.SetString("curr_q_id", Singleton<MenuManager>.Instance.CurrentlySelectedQuest.GetQuestID());
                    if (string.IsNullOrEmpty(Singleton<MenuManager>.Instance.CurrentlySelectedQuest.MapName))
                    {
                        SceneManager.LoadScene(LevelManager.GetRandomScene());
                    }
                    else
                    {
                        SceneManager.LoadScene(Singleton<MenuManager>.Instance.CurrentlySelectedQuest.MapName);
                    }
                }
            }
        }
    }
}
