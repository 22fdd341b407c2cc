/*
 * Button handlers for the level's pause and start menus, plus a per-frame link from a settings
 * slider to the camera's field of view. Start fills any unassigned panel by tag and finds the
 * GameManager, camera and slider by type. Sub-panels work in pairs: each Ir handler hides Main and
 * shows its panel, and each Voltar handler does the reverse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NivelMenuScripts : MonoBehaviour
{
    private GameManager gameManagerScript;
    public GameObject Main;
    public GameObject Controlos;
    public GameObject MenuInicial;
    public GameObject Creditos;
    public GameObject Definicoes;

    public Camera camera;
    public Slider slider;


    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = FindObjectOfType<GameManager>();
        if(Main == null)
        {
            // Tag lookup finds only active objects, so any panel that starts inactive must be
            // assigned in the inspector.
            Main = GameObject.FindGameObjectWithTag("Main");
        }
        if(Controlos == null)
        {
            Controlos = GameObject.FindGameObjectWithTag("Controlos");
        }
        if(MenuInicial == null)
        {
            MenuInicial = GameObject.FindGameObjectWithTag("MenuInicial");
        }
        if(Creditos == null)
        {
            Creditos = GameObject.FindGameObjectWithTag("Creditos");
        }
        if(Definicoes == null)
        {
            Definicoes = GameObject.FindGameObjectWithTag("Definicoes");
        }
        if(camera == null)
        {
            camera = FindObjectOfType<Camera>();
        }
        if (slider == null)
        {
            slider = FindObjectOfType<Slider>();
        }
        
        
    }


    //referente ao pause menu
    public void Menu_ReiniciarNivel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Clears the pause freeze. For a scene with a non-zero build index, GameManager's
        // scene-load handler sets timeScale back to 0 until the start menu is advanced.
        Time.timeScale = 1f;
    }
    public void Menu_Sair()
    {
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1f;
    }
    public void Menu_Continuar()
    {
        // ToggleMenuPausa flips its own flag, so this call resumes play only while the pause menu
        // is open.
        gameManagerScript.ToggleMenuPausa();
    }


    // referente ao menu principal
    public void Menu_IrControlos()
    {
        Main.SetActive(false);
        Controlos.SetActive(true);
    }
    public void Menu_VoltarControlos()
    {
        Main.SetActive(true);
        Controlos.SetActive(false);
    }
    public void Menu_AvancarMenuInicial()
    {
        MenuInicial.SetActive(false);
        // Undoes the freeze applied on scene load. With MenuInicial inactive, GameManager's Update
        // now lets Escape open the pause menu.
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.Locked;
    }
    public void Menu_IrCreditos()
    {
        Main.SetActive(false);
        Creditos.SetActive(true);
    }
    public void Menu_VoltarCreditos()
    {
        Main.SetActive(true);
        Creditos.SetActive(false);
    }
    public void Menu_IrDefinicoes()
    {
        Main.SetActive(false);
        Definicoes.SetActive(true);
    }
    public void Menu_VoltarDefinicoes()
    {
        Main.SetActive(true);
        Definicoes.SetActive(false);
    }

    private void Update()
    {
        camera.fieldOfView = slider.value;
    }

}
