/*
 * Button handlers that load scene index 1 or quit the application.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public void Play()
    {
        Application.LoadLevel(1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
