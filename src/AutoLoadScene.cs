/*
 * Waits eight seconds after starting, then loads the scene named by nameMenu through SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoLoadScene : MonoBehaviour
{
    public string nameMenu = string.Empty;  

    void Start()
    {
        Invoke("AutoLoadScene1", 8f);
    }

    public void AutoLoadScene1()
    {
        SceneManager.LoadScene(nameMenu);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
