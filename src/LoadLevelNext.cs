/*
 * On press, shows the loading panel and has its zagr component load a scene: the current one for a
 * button whose name contains Restart, otherwise a next-level name read from one of three finish
 * scripts; then it hides the button's parent.
 */
using UnityEngine;

public class LoadLevelNext : MonoBehaviour {
    public GameObject loadPanel;
    public FinishEnter finEnt;
    public FinishEnterlev19 finEnt19;
    public FinishEnterlev32 finEnt32;
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            loadPanel.SetActive(true);
            if (name.Contains("Restart"))
            {
                loadPanel.GetComponent<zagr>().StartLev(Application.loadedLevelName);
            }
            else if (!Application.loadedLevelName.Equals("level19") && !Application.loadedLevelName.Equals("level22") && !Application.loadedLevelName.Equals("level31") && !Application.loadedLevelName.Equals("level32") && !Application.loadedLevelName.Equals("level42"))
            {


                // Levels outside the five listed take the name from finEnt.
                loadPanel.GetComponent<zagr>().StartLev(finEnt.NextLevelName);
            }
            else if (Application.loadedLevelName.Equals("level32"))
            {
                loadPanel.GetComponent<zagr>().StartLev(finEnt32.NextLevelName);
            }
            else
            {
                // This branch covers level19, level22, level31 and level42, which all use
                // finEnt19's name.
                loadPanel.GetComponent<zagr>().StartLev(finEnt19.NextLevelName);
            }
            transform.parent.gameObject.SetActive(false);
        }
    }

}
