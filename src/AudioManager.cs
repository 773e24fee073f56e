using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one clip per instance; the object removes itself three seconds after Awake unless a
/// looping or long clip set daemon first.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField]
    public AudioClip drop; // Бросаем кубики
    [SerializeField]
    public AudioClip smash; // Разбиваем машину
    [SerializeField]
    public AudioClip alarm; // Сирена в конце игры
    [SerializeField]
    public AudioClip rocketFly;
    [SerializeField]
    public AudioClip explosion;

    [SerializeField]
    public AudioClip unitS; // Добавляем юнит
    [SerializeField]
    public AudioClip unitW;
    [SerializeField]
    public AudioClip unitN;
    [SerializeField]
    public AudioClip unitE;

    [SerializeField]
    public AudioClip prisonDoor; // Ворота квадрата тюрьмы
    [SerializeField]
    public AudioClip cornerDoor; // Ворота квадрата возле базы
    [SerializeField]
    public AudioClip swing; // Проезжаем через зону
    [SerializeField]
    public AudioClip conus; // Конусы освобождаем
    [SerializeField]
    public AudioClip barrier;  // Шлагбаум поднимаеться
    [SerializeField]
    public AudioClip applause;
    [SerializeField]
    public AudioClip tires;

    [SerializeField]
    public AudioClip garageDoor; // Ворота гаража

    [SerializeField]
    public AudioClip points;
    [SerializeField]
    public AudioClip beep;
    [SerializeField]
    public AudioClip kick;// Указатель запуска
    [SerializeField]
    public AudioClip bg;// Фоновая музыка
    [SerializeField]
    public AudioClip startBg;// Фоновая музыка

    [SerializeField]
    public AudioClip click;// Клик кнопок вперед назад


    /// <summary>
    /// Sequence number taken from GlobalData.countSounds in Awake, so each instance gets a distinct
    /// id within a session.
    /// </summary>
    public int idSound;
    private bool daemon = false;
    private AudioSource audioClip;

    private void Awake()
    {
        audioClip = GetComponent<AudioSource>();
        // Read before the increment, so the first instance gets the starting value of countSounds.
        idSound = GlobalData.countSounds;
        GlobalData.countSounds++;
        WaitToDel();
    }

    public void DropCubes()
    {
        audioClip.clip = drop;
        audioClip.Play();
    }

    public void SmashCar()
    {
        audioClip.clip = smash;
        audioClip.Play();
    }

    /// <summary>
    /// Looping music sets daemon so the three-second self-destroy leaves this object alive.
    /// </summary>
    public void Bg()
    {
        audioClip.clip = bg;
        daemon = true;
        audioClip.loop = true;
        audioClip.Play();
    }

    public void StartBg()
    {
        audioClip.clip = startBg;
        daemon = true;
        audioClip.loop = true;
        audioClip.Play();
    }

    public void Explosion()
    {
        audioClip.clip = explosion;
        audioClip.Play();
    }

    public void RocketFly()
    {
        audioClip.clip = rocketFly;
        audioClip.Play();
    }

    /// <summary>
    /// An unknown side leaves the previous clip assigned and plays it again at volume 0.7.
    /// </summary>
    public void Unit(char side)
    {
        switch (side)
        {
            case 's': audioClip.clip = unitS; break;
            case 'w': audioClip.clip = unitW; break;
            case 'n': audioClip.clip = unitN; break;
            case 'e': audioClip.clip = unitE; break;
            default: break;
        }
        audioClip.volume = 0.7f;
        audioClip.Play();
    }


    /// <summary>
    /// Alarm loops but does not set daemon, so the object is still destroyed three seconds after
    /// Awake.
    /// </summary>
    public void Alarm()
    {
        audioClip.clip = alarm;
        audioClip.loop = true;
        audioClip.Play();
    }

    public void Swing()
    {
        audioClip.clip = swing;
        audioClip.Play();
    }

    public void PrisonDoor()
    {
        audioClip.clip = prisonDoor;
        audioClip.Play();
    }

    public void CornerDoor()
    {
        audioClip.clip = cornerDoor;
        audioClip.Play();
    }

    public void GarageDoor()
    {
        audioClip.clip = garageDoor;
        audioClip.Play();
    }

    public void Conus()
    {
        audioClip.clip = conus;
        audioClip.volume = 0.8f;
        audioClip.Play();
    }

    public void Barrier()
    {
        audioClip.clip = barrier;
        audioClip.volume = 0.6f;
        audioClip.Play();
    }

    public void Applause()
    {
        audioClip.clip = applause;
        daemon = true;
        audioClip.Play();
    }

    public void Tires()
    {
        audioClip.clip = tires;
        audioClip.Play();
    }

    /// <summary>
    /// AudioSource volume is clamped to the 0..1 range, so 1.5 plays at full volume.
    /// </summary>
    public void Points()
    {
        audioClip.clip = points;
        audioClip.volume = 1.5f;
        audioClip.Play();
    }

    public void Beep()
    {
        audioClip.clip = beep;
        audioClip.Play();
    }

    public void Kick()
    {
        audioClip.clip = kick;
        audioClip.Play();
    }

    public void ClickBack()
    {
        audioClip.clip = click;
        audioClip.pitch = 1.3f;
        audioClip.volume = 0.5f;
        audioClip.Play();
    }

    public void ClickArrow()
    {
        audioClip.clip = click;
        audioClip.pitch = 0.5f;
        audioClip.volume = 0.5f;
        audioClip.Play();
    }

    public void ClickToggle()
    {
        audioClip.clip = click;
        audioClip.pitch = 1f;
        audioClip.volume = 0.5f;
        audioClip.Play();
    }

    /// <summary>
    /// Destroys the object only while it is playing; a stopped or finished source keeps the object.
    /// </summary>
    public void Stop()
    {
        if (audioClip.isPlaying)
        {
            audioClip.Stop();
            Destroy(gameObject);
        }
    }

    private void WaitToDel()
    {
        StartCoroutine(DelSoundGameObj());
    }

    /// <summary>
    /// The wait starts in Awake, so a clip played later has less than three seconds before removal.
    /// </summary>
    private IEnumerator DelSoundGameObj()
    {
        yield return new WaitForSeconds(3);

        if (!daemon)
        {
            Destroy(gameObject);
        }
    }
}
