using UnityEngine;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip[] clips;
    private AudioSource audioSource;
    private bool isMuted;
    public Toggle toggle;


    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>(); //usa os clips da AudioSource do gameObject, passa aleatoriamente de sons quando o clip acaba
        // Looping is off so Update can notice the clip ending and pick another random one.
        audioSource.loop = false;

        toggle.onValueChanged.AddListener(delegate
        {
            ToggleMusic(ReturnToggleValue());
        });
    }

    private AudioClip GetRandomClip()
    {
        // The upper bound is exclusive, so every clip can be chosen; an empty array throws.
        return clips[Random.Range(0, clips.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        if (isMuted)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
        if (!audioSource.isPlaying && !isMuted)
        {
            audioSource.clip = GetRandomClip();
            audioSource.Play();
        }

        
    }

    private void ToggleMusic(bool Value)
    {
        // isMuted mirrors toggle.isOn, so a checked toggle means silence.
        isMuted = Value;
    }



    private bool ReturnToggleValue()
    {
        return toggle.isOn;
    }
}
