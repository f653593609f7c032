using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// The scene must be listed in the build settings to load.
    /// </summary>
    public void Play(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public void Quit()
    {
        // Has no effect while running in the editor.
        Application.Quit();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
