/*
 * A MonoBehaviour that quits the application when Escape is held and can write mouse and WASD
 * camera-control instructions into a UI text field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JalriTec
{
    public class GameControl : MonoBehaviour
    {
        public GameObject onMobileOnly;
        public Text infoUI;

        void Start()
        {

        }

        void Update()
        {
            // GetKey is true on every frame the key is held, so Quit is requested on each of those
            // frames.
            if (Input.GetKey(KeyCode.Escape)) {
                Application.Quit();
            }
        }

        void info()
        {
            // Returns without doing anything when no Text is assigned.
            if (!infoUI)
            {
                return;
            }

            infoUI.text = "Hold left mouse button to enable camera control.\nw - forward\ns - back\na - left\nd - right";
        }
    }
}
