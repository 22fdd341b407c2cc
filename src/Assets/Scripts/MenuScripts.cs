/*
 * Start-menu button handlers that load the scene named Nivel or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScripts : MonoBehaviour
{
    public void Menu_Play()
    {
        SceneManager.LoadScene("Nivel");
    }

    public void Menu_Sair()
    {
        Application.Quit();
    }


}
