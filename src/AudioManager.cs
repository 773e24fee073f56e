/*
 * Plays one sound effect or music track per GameObject through the AudioSource on that object.
 * Awake numbers the instance from GlobalData.countSounds and starts a three-second timer. Each
 * public method puts one serialized clip on the source, sometimes with its own volume, pitch or
 * loop, and plays it. When the timer ends the object destroys itself unless a method has marked it
 * long-lived, so short effects remove themselves while music and applause keep running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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


    public int idSound;
    /// <summary>
    /// Set only by Bg, StartBg and Applause; while it is false the object is destroyed three
    /// seconds after Awake, whatever is playing.
    /// </summary>
    private bool daemon = false;
    private AudioSource audioSource;

    /// <summary>
    /// GetComponent must find an AudioSource on this same object, because every play method uses it
    /// directly. Each instance takes the current counter as idSound before incrementing it, so
    /// instances get 0, 1, 2 and so on in creation order.
    /// </summary>
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        idSound = GlobalData.countSounds;
        GlobalData.countSounds++;
        WaitToDel();
    }

    public void DropCubes()
    {
        audioSource.clip = drop;
        audioSource.Play();
    }

    public void SmashCar()
    {
        audioSource.clip = smash;
        audioSource.Play();
    }

    /// <summary>
    /// Setting daemon here, before the three-second check in DelSoundGameObj runs, keeps the
    /// looping track alive until Stop destroys the object.
    /// </summary>
    public void Bg()
    {
        audioSource.clip = bg;
        daemon = true;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void StartBg()
    {
        audioSource.clip = startBg;
        daemon = true;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void Explosion()
    {
        audioSource.clip = explosion;
        audioSource.Play();
    }

    public void RocketFly()
    {
        audioSource.clip = rocketFly;
        audioSource.Play();
    }

    /// <summary>
    /// Side letters match the GlobalData keys 's', 'w', 'n' and 'e'; any other letter leaves the
    /// current clip in place, and the 0.7 volume stays on the source for later calls on this
    /// object.
    /// </summary>
    public void Unit(char side)
    {
        switch (side)
        {
            case 's': audioSource.clip = unitS; break;
            case 'w': audioSource.clip = unitW; break;
            case 'n': audioSource.clip = unitN; break;
            case 'e': audioSource.clip = unitE; break;
            default: break;
        }
        audioSource.volume = 0.7f;
        audioSource.Play();
    }


    public void Alarm()
    {
        audioSource.clip = alarm;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void Swing()
    {
        audioSource.clip = swing;
        audioSource.Play();
    }

    public void PrisonDoor()
    {
        audioSource.clip = prisonDoor;
        audioSource.Play();
    }

    public void CornerDoor()
    {
        audioSource.clip = cornerDoor;
        audioSource.Play();
    }

    public void GarageDoor()
    {
        audioSource.clip = garageDoor;
        audioSource.Play();
    }

    public void Conus()
    {
        audioSource.clip = conus;
        audioSource.volume = 0.8f;
        audioSource.Play();
    }

    public void Barrier()
    {
        audioSource.clip = barrier;
        audioSource.volume = 0.6f;
        audioSource.Play();
    }

    /// <summary>
    /// Not looped, but daemon keeps the object after the three seconds; once the clip has ended,
    /// Stop no longer destroys it because isPlaying is false.
    /// </summary>
    public void Applause()
    {
        audioSource.clip = applause;
        daemon = true;
        audioSource.Play();
    }

    public void Tires()
    {
        audioSource.clip = tires;
        audioSource.Play();
    }

    public void Points()
    {
        audioSource.clip = points;
        audioSource.volume = 1.5f;
        audioSource.Play();
    }

    public void Beep()
    {
        audioSource.clip = beep;
        audioSource.Play();
    }

    public void Kick()
    {
        audioSource.clip = kick;
        audioSource.Play();
    }

    /// <summary>
    /// The three click methods share one clip and differ only in pitch: 1.3 for back, 0.5 for
    /// arrows and 1 for toggles, all at half volume.
    /// </summary>
    public void ClickBack()
    {
        audioSource.clip = click;
        audioSource.pitch = 1.3f;
        audioSource.volume = 0.5f;
        audioSource.Play();
    }

    public void ClickArrow()
    {
        audioSource.clip = click;
        audioSource.pitch = 0.5f;
        audioSource.volume = 0.5f;
        audioSource.Play();
    }

    public void ClickToggle()
    {
        audioSource.clip = click;
        audioSource.pitch = 1f;
        audioSource.volume = 0.5f;
        audioSource.Play();
    }

    /// <summary>
    /// Stops and destroys the object only while something is playing; on an idle source the call
    /// does nothing and the object stays.
    /// </summary>
    public void Stop()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
            Destroy(gameObject);
        }
    }

    private void WaitToDel()
    {
        StartCoroutine(DelSoundGameObj());
    }

    /// <summary>
    /// Runs once per instance from Awake; daemon is read after the wait, so a play method called
    /// within those three seconds decides whether the object survives.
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
