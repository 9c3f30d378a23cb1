/*
 * Shows and hides a help dialog with show and hide clips, swapping the help and close buttons.
 * Start opens the dialog and swaps the buttons at once. HelpClick toggles the dialog, and the hide
 * path deactivates the menu only after the clip's length.
 */
using UnityEngine;

public class GPHelpController : MonoBehaviour
{
    public bool isHelpShow;
    public GameObject HelpMenu;
    public GameObject HelpBtn;
    public GameObject CloseBtn;
  
   

    public void Start()
    {
        Debug.Log("GPHelp cntroller scipt is attached to  " + name);
        HelpMenuShow();
        HelpMenuappear();
    }

    public void HelpClick()
    {
        // The else pairs with the inner if, so clicks are ignored while any clip plays; otherwise
        // a hidden menu is shown.
        if (!HelpMenu.GetComponent<Animation>().isPlaying)
            if (isHelpShow == true)
           {
                isHelpShow = false;
                HelpMenu.GetComponent<Animation>().Play("DialogAnimHide");
                Invoke("HelpMenuHide", (HelpMenu.GetComponent<Animation>().clip.length));
            }
        else
        {
            HelpMenuShow();
           
        }
        
       }
    
    public void HelpMenuShow()
    {

        isHelpShow = true;
        HelpMenu.SetActive(true);
        HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
        Invoke("HelpMenuappear", (HelpMenu.GetComponent<Animation>().clip.length));

    }
    public void HelpMenuappear()
    {
        HelpBtn.SetActive(false);
        CloseBtn.SetActive(true);
    }

    public void HelpMenuHide()
    {
        HelpMenu.SetActive(false);
        HelpBtn.SetActive(true);
        CloseBtn.SetActive(false);
    }

    public void Main()
    {
    }
}
