/*
 * Loads the scene named in SceneName when the Esc button is pressed or SceneChange is called, and
 * quits the application through Close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScreenButton : MonoBehaviour
{
    public string SceneName;
    public Button campaign;
    public Button multiplayer;
    public Button options;
    public Button exit;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Esc"))
        {
            SceneChange();
        }
    }

    public void SceneChange()
    {
        // SceneName must match a scene included in the build, or loading fails.
        SceneManager.LoadScene(SceneName);
    }

    public void Close()
    {
        Application.Quit();
    }

    IEnumerator waiting()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
