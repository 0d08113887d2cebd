using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/No popup. Yes on the "Exit" dialog quits the game; No closes the dialog.
/// </summary>
public class DialogBox : PopUp
{
    public Text noText;

    public void SetPopUpDetails(string name, string title, string yes, string no, string message)
    {
        setPopUp(title, message, yes, name);
        noText.text = no;
    }

    public void Yes()
    {
        if (action == "Exit")
        {
            Application.Quit();
        }
        Destroy(gameObject);
    }

    public void No()
    {
        Destroy(gameObject);
    }
}
