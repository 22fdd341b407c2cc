/*
 * Holds the vida counter. Once retiraVida brings it to 0 or below, the object moves to a random
 * entry of points, vida is set to 125, and death and kill audio play. points must be non-empty for
 * a respawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class Saude : MonoBehaviour
{
    [SerializeField] private int vida = 100;

    public AudioManagement audioScript;
    public Transform[] points;

    private void Start()
    {
        if (audioScript == null)
        {
            audioScript = FindObjectOfType<AudioManagement>();
        }
    }
    public int GetVida()
    {
        return vida;
    }

    public void adicionarVida(int valor)
    {
        vida += valor;
    }
    private void Respawn()
    {
        Transform point = points[Random.Range(0, points.Length)];

        transform.position = point.position;

        vida = 125;
    }
    public void retiraVida(int valor)
    {
        vida -= valor;
        if (vida <= 0)
        {
            Respawn();
            audioScript.PlayDeathAudio();
            audioScript.PlayKillAudio();
        }
    }

}
