/*
 * A message box whose UpdateMessage replaces its label's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxZalrotro : MonoBehaviour
{
    public Text messageText;

    public void UpdateMessage(string message)
    {
        messageText.text = message;
    }
}
