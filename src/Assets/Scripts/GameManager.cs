/*
 * Keeps one pause controller alive across scene loads: the first instance survives through
 * DontDestroyOnLoad and later copies remove themselves. Loading a scene with a non-zero build
 * index freezes time, finds the menus by tag if they are unassigned and hides the pause menu.
 * Loading build index 0 destroys the controller. Escape toggles pause only while the start menu is
 * hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject MenuPausa;
    private bool isPausaEnabled;

    public GameObject MenuInicial;

    private void Awake()
    {
        //para impedir duplicação do gameManager devido a mudar de cenas
        if (FindObjectsOfType<GameManager>().Length > 1)      //verificar se este gameObject existe mais que uma vez
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            Destroy(this.gameObject);
            return;
        }

        // Time stays frozen until the start menu's advance button sets timeScale back to 1.
        Time.timeScale = 0f;

        if (MenuPausa == null)
        {
            MenuPausa = GameObject.FindGameObjectWithTag("MenuPausa");
        }
        if (MenuInicial == null)
        {
            MenuInicial = GameObject.FindGameObjectWithTag("MenuInicial");
        }

        if (MenuPausa != null)
        {
            MenuPausa.SetActive(false);
            isPausaEnabled = false;
        }
    }
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MenuInicial.active == false)
            {
                ToggleMenuPausa();
            }

        }

    }

    public void ToggleMenuPausa()
    {
        isPausaEnabled = !isPausaEnabled;

        if (isPausaEnabled)
        {
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.Locked;
        }

        MenuPausa.SetActive(isPausaEnabled);
    }
}
